/*
 * Shows one market item as a pooled row. Init stores the item data, sets its icon and shows the
 * sell-only or buy-only badge that matches its availability type. Refresh then writes the current
 * price with at most one decimal.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using TMPro;

public class MarketPanelRowUI : AssetPoolItem
{
	public Image iconImg;
	public GameObject sellOnlyGrp;
	public GameObject buyOnlyGrp;

	public TextMeshProUGUI priceLbl;

	private MarketItemData marketItemData;

	public void Init(MarketItemData marketItemData)
	{
		this.marketItemData = marketItemData;
		iconImg.sprite = IconManager.instance.GetSpriteIcon(marketItemData.itemTypeId);
		sellOnlyGrp.SetActive(this.marketItemData.availabilityType == MarketItemInfo.AvailabilityType.Sell_Only);
		buyOnlyGrp.SetActive(this.marketItemData.availabilityType == MarketItemInfo.AvailabilityType.Buy_Only);

		Refresh();
	}

	public override void Deactivate()
	{
		marketItemData = null;

		base.Deactivate();
	}

	public void Refresh()
	{
		priceLbl.text = marketItemData.currentPrice.ToString("0.#");
	}
}

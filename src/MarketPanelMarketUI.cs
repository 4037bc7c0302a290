/*
 * Shows the local player's market view: cash, commission and trader reputation labels, plus one
 * pooled price row for each resource in the codex's alphabetical list that has an entry in the
 * market item dictionary. Open draws the rows and listens for three player events. A cash change
 * updates only the money label, while trader amount and reputation changes run the full Refresh.
 * Close stops those listeners and returns the rows to the pool. Refresh hides the next-reputation
 * group when no next level exists.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using TMPro;

public class MarketPanelMarketUI : MarketPanelSubSectionPanelUI
{
	[Header("Money")]
	public TextMeshProUGUI currentMoneyLbl;

	[Header("Reputation")]
	public TextMeshProUGUI currentReputationTitleLbl;
	public TextMeshProUGUI currentReputationCurrentAmountLbl;

	public GameObject nextReputationGrp;
	public TextMeshProUGUI nextReputationTitleLbl;
	public TextMeshProUGUI nextReputationCurrentAmountLbl;
	public TextMeshProUGUI nextReputationTotalAmountLbl;
	public TextMeshProUGUI nextReputationDescriptionLbl;
	
	public Slider nextReputationProgressSld;


	[Header("Commission")]
	public TextMeshProUGUI commissionRateLbl;

	[Header("Content")]
	public Transform rowHolder;
	private List<MarketPanelRowUI> rows = new List<MarketPanelRowUI>();

	public override void Open()
	{
		Draw();

		GameEventAggregator.Listen(this, "meCashMoneyChanged", RefreshCashMoney);
		// These two events rerun Refresh, which updates the labels but does not redraw the price
		// rows.
		GameEventAggregator.Listen(this, "meTraderAmountChanged", Refresh);
		GameEventAggregator.Listen(this, "meTraderReputationChanged", Refresh);

		base.Open();
	}

	private void ClearRows()
	{
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MarketPanelRowUI>();
		rows.Clear();
	}

	private void Draw()
	{
		ClearRows();

		// Walking the codex's alphabetical list keeps the rows in name order; resources without an
		// entry in itemDict get no row.
		List<ResourceInfo> resourceInfoList = Game.instance.codex.GetAlphabeticalResources();
		int resourceInfoListCount = resourceInfoList.Count;
		MarketItemData item = null;
		for(int i = 0; i < resourceInfoListCount; ++i)
		{
			item = null;
			if(Game.instance.marketData.itemDict.TryGetValue(resourceInfoList[i].typeId, out item))
			{
				MarketPanelRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<MarketPanelRowUI>();
				row.Init(Game.instance.marketData.itemDict[resourceInfoList[i].typeId]);
				row.Activate(rowHolder);
				rows.Add(row);
			}
		}
	}

	public override void Close()
	{
		ClearRows();

		GameEventAggregator.StopListening(this, "meCashMoneyChanged");
		GameEventAggregator.StopListening(this, "meTraderAmountChanged");
		GameEventAggregator.StopListening(this, "meTraderReputationChanged");

		base.Close();
	}

	private void RefreshCashMoney()
	{
		currentMoneyLbl.text = Player.me.cashMoneyData.GetAmount().ToCashMoneyDisplay();
	}

	public override void Refresh()
	{
		base.Refresh();

		RefreshCashMoney();

		// The commission is stored as a fraction and shown as a whole percent, so 0.237 becomes
		// 23.7 and is rounded to 24.
		commissionRateLbl.text = Mathf.RoundToInt(Player.me.traderData.currentMarketCommissionPercent * 100.0f).ToString();

		currentReputationTitleLbl.text = Player.me.traderData.traderReputation.ToName();
		// The "0.0" format always shows exactly one decimal, so 5 appears as 5.0.
		currentReputationCurrentAmountLbl.text = Player.me.traderData.GetCurrentAmount().ToString("0.0");
		
		TraderReputationLevelInfo nextTraderReputationLevelInfo = Player.me.traderData.GetNextTraderReputationLevelInfo();
		// A null next level hides the whole group, and the labels inside it are then left
		// unfilled.
		nextReputationGrp.gameObject.SetActive(nextTraderReputationLevelInfo != null);
		if(nextTraderReputationLevelInfo != null)
		{
			nextReputationTitleLbl.text = nextTraderReputationLevelInfo.reputation.ToName();
			// The progress and target amounts are floored, so 49.9 shows as 49.
			nextReputationCurrentAmountLbl.text = Mathf.FloorToInt(Player.me.traderData.GetCurrentTargetProgressAmount()).ToString();
			nextReputationTotalAmountLbl.text = Mathf.FloorToInt(Player.me.traderData.GetCurrentTargetAmount()).ToString();
			
			nextReputationDescriptionLbl.text = LocalizationManager.GetTranslation(nextTraderReputationLevelInfo.benefitDescrStr);
			
			nextReputationProgressSld.value = Player.me.traderData.GetProgressToNextAmount();
		}
	}
}

using UnityEngine.UI;
using TMPro;

/// <summary>
/// A pooled icon of stored items: the item's icon and how many there are.
/// </summary>
public class ItemStorageUI : AssetPoolItem
{
	public enum Context
	{
		Boat,
	}

	public Image iconImg;
	public TextMeshProUGUI amountLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ItemStack itemStack, Context context)
	{
		iconImg.sprite = IconManager.instance.GetSpriteIcon(itemStack.itemTypeId);
		amountLbl.text = itemStack.quantity.ToString();
	}
}

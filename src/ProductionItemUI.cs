/*
 * Fills one icon slot for a production requirement, item stack or residence need. The wrapper Init
 * overloads route each source to a typed overload, which picks the background sprite and icon and
 * decides whether the amount is shown. Only the item and item-category overloads show an amount,
 * and only when it is 0 or more; -1 hides it. The natural resource, animal and miscellaneous
 * overloads always hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProductionItemUI : BaseMonoBehaviour {
	public Sprite itemSprite;
	public Sprite miscSprite;
	public Image backgroundSpr;

	public Image iconImg;
	public GameObject amountBG;
	public TextMeshProUGUI amountLbl;

	public void Init(BuildingActiveNeedInfo residenceNeedInfo) {
		// A water need shows the water item icon with no amount; any other need category shows its
		// category icon with amount 1.
		if (residenceNeedInfo.itemCategory == Item.Category.WATER) {
			Init(ItemID.WATER, -1);
		}
		else {
			Init(residenceNeedInfo.itemCategory, 1);
		}
	}

	/// <summary>
	/// The first field not equal to _NONE wins. If none match, the miscellaneous overload is used
	/// with whatever miscCatTypeId holds.
	/// </summary>
	public void Init(BuildingProductionRequirement itemRequirement) {
		if (itemRequirement.itemTypeId != ItemID._NONE) {
			Init(itemRequirement.itemTypeId, itemRequirement.amount);
		}
		else if (itemRequirement.itemCategory != Item.Category._NONE) {
			Init(itemRequirement.itemCategory, itemRequirement.amount);
		}
		else if (itemRequirement.animalTypeId != AnimalID._NONE) {
			Init(itemRequirement.animalTypeId, itemRequirement.amount);
		}
		else if (itemRequirement.naturalResourceTypeId != NaturalResourceID._NONE) {
			Init(itemRequirement.naturalResourceTypeId, itemRequirement.amount);
		}
		else if (itemRequirement.individualNaturalResourceTypeId != NaturalResourceID._NONE) {
			Init(itemRequirement.individualNaturalResourceTypeId, itemRequirement.amount);
		}
		else {
			Init(itemRequirement.miscCatTypeId, itemRequirement.amount);
		}
	}

	public void Init(ItemStack itemStack) {
		Init(itemStack.itemTypeId, itemStack.quantity);
	}

	public void Init(ItemID itemTypeId) {
		Init(itemTypeId, -1);
	}

	public void Init(ItemID itemTypeId, int amount) {
		// Specific items get itemSprite as background; every other overload uses miscSprite.
		backgroundSpr.sprite = itemSprite;

		iconImg.sprite = IconManager.instance.GetSpriteIcon(itemTypeId);

		// amountBG is optional. With it, an amount of 3 shows "3", while -1 hides both the
		// background and the label.
		if(amountBG != null) {
			amountBG.gameObject.SetActive(true);

			if(amount > -1) {
				amountLbl.gameObject.SetActive(true);
				amountLbl.text = amount.ToString();
			}
			else {
				amountBG.gameObject.SetActive(false);
				amountLbl.gameObject.SetActive(false);
			}
		}
	}

	public void Init(Item.Category itemCategory, int amount) {
		backgroundSpr.sprite = miscSprite;

		iconImg.sprite = IconManager.instance.GetSpriteIcon(itemCategory);

		if (amountBG != null) {
			amountBG.gameObject.SetActive(true);

			if (amount > -1) {
				amountLbl.gameObject.SetActive(true);
				amountLbl.text = amount.ToString();
			}
			else {
				amountBG.gameObject.SetActive(false);
				amountLbl.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The amount argument is ignored here, and the amount display is always hidden.
	/// </summary>
	public void Init(NaturalResourceID naturalResourceTypeId, int amount) {
		backgroundSpr.sprite = miscSprite;

		iconImg.sprite = IconManager.instance.GetSpriteIcon(naturalResourceTypeId);

		if (amountBG != null) {
			amountBG.gameObject.SetActive(false);
			amountLbl.gameObject.SetActive(false);
		}
	}

	public void Init(AnimalID animalTypeId, int amount) {
		backgroundSpr.sprite = miscSprite;

		iconImg.sprite = IconManager.instance.GetSpriteIcon(animalTypeId);

		if (amountBG != null) {
			amountBG.gameObject.SetActive(false);
			amountLbl.gameObject.SetActive(false);
		}
	}

	public void Init(Game.MiscellaneousCategory miscellaneousCategoryId, int amount) {
		backgroundSpr.sprite = miscSprite;

		iconImg.sprite = IconManager.instance.GetSpriteIcon(miscellaneousCategoryId);

		if (amountBG != null) {
			amountBG.gameObject.SetActive(false);
			amountLbl.gameObject.SetActive(false);
		}
	}
}

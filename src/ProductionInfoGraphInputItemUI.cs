/*
 * Fills one input slot of a production info graph. Activate clears both display groups and labels,
 * then shows the rate group for an item or item-category requirement or a fuel requirement, or the
 * icon-only simple group for natural resource, animal or miscellaneous requirements. A production
 * requirement takes precedence when both arguments are passed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class ProductionInfoGraphInputItemUI : BaseMonoBehaviour {
	[Header("Rate")]
	public GameObject rateGrp;
	public Image rateItemIconImg;
	public TextMeshProUGUI rateLbl;
	[Header("Simple")]
	public GameObject simpleGrp;
	public Image simpleItemIconImg;
    public TextMeshProUGUI amountLbl;

    /// <summary>
    /// Unity's editor also calls a method named Reset on a component when it is added or reset in
    /// the Inspector.
    /// </summary>
    private void Reset() {
		rateGrp.SetActive(false);
		simpleGrp.SetActive(false);

		rateLbl.text = "";
		amountLbl.text = "";
	}

	public void Activate(BuildingProductionDataInfo productionDataInfo, BuildingProductionRequirement productionRequirement, BuildingFuelConsumptionRequirement fuelRequirement) {
		Reset();

		// The first field not equal to its _NONE value decides the display; if all are _NONE,
		// nothing is shown.
		if (productionRequirement != null) {
			if (productionRequirement.itemTypeId != ItemID._NONE) {
				rateGrp.SetActive(true);
				rateItemIconImg.sprite = IconManager.instance.GetSpriteIcon(productionRequirement.itemTypeId);
                amountLbl.text = productionRequirement.amount.ToString();
                // Rate is formatted to one decimal and followed by a translated per-day suffix,
                // e.g. 2.345 becomes "2.3". Without data info, the rate label stays empty from
                // Reset.
                if (productionDataInfo != null)
				    rateLbl.text = productionDataInfo.GetInputDisplayRate(productionRequirement.itemTypeId).ToString("0.0") + LocalizationManager.GetTranslation("PerDayShort");
            }
			else if (productionRequirement.itemCategory != Item.Category._NONE) {
				rateGrp.SetActive(true);
				rateItemIconImg.sprite = IconManager.instance.GetSpriteIcon(productionRequirement.itemCategory);
                amountLbl.text = productionRequirement.amount.ToString();
				if (productionDataInfo != null)
					rateLbl.text = productionDataInfo.GetInputDisplayRate(productionRequirement.itemCategory).ToString("0.0") + LocalizationManager.GetTranslation("PerDayShort");
			}
			else if (productionRequirement.naturalResourceTypeId != NaturalResourceID._NONE) {
				simpleGrp.SetActive(true);
				simpleItemIconImg.sprite = IconManager.instance.GetSpriteIcon(productionRequirement.naturalResourceTypeId);
			}
			else if (productionRequirement.individualNaturalResourceTypeId != NaturalResourceID._NONE) {
				simpleGrp.SetActive(true);
				simpleItemIconImg.sprite = IconManager.instance.GetSpriteIcon(productionRequirement.individualNaturalResourceTypeId);
			}
            else if (productionRequirement.animalTypeId != AnimalID._NONE) {
                simpleGrp.SetActive(true);
                simpleItemIconImg.sprite = IconManager.instance.GetSpriteIcon(productionRequirement.animalTypeId);
            }
			else if (productionRequirement.miscCatTypeId != Game.MiscellaneousCategory._NONE) {
				simpleGrp.SetActive(true);
				simpleItemIconImg.sprite = IconManager.instance.GetSpriteIcon(productionRequirement.miscCatTypeId);
			}
		}
		else if (fuelRequirement != null) {
			// Fuel always uses the rate group. If neither the item nor the category is set, the
			// icon keeps whatever sprite it already had.
			rateGrp.SetActive(true);

			if(fuelRequirement.itemTypeId != ItemID._NONE) {
				rateItemIconImg.sprite = IconManager.instance.GetSpriteIcon(fuelRequirement.itemTypeId);
			}
			else if(fuelRequirement.itemCategory != Item.Category._NONE) { 
				rateItemIconImg.sprite = IconManager.instance.GetSpriteIcon(fuelRequirement.itemCategory);
			}

			// Fuel rate comes from the requirement itself rather than from productionDataInfo.
			rateLbl.text = fuelRequirement.usageRatePerDay.ToString("0.0") + LocalizationManager.GetTranslation("PerDayShort");
		}
	}
}

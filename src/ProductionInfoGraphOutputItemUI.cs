/*
 * Shows one output of a building in a production info graph: its icon, a rate label and an
 * optional quantity label. Init sets up either an item-stack output or a miscellaneous-category
 * output and then refreshes. Refresh fills the labels only for item stacks with a positive
 * quantity, and UnInit clears the stored references.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProductionInfoGraphOutputItemUI : BaseMonoBehaviour {
	public Image itemIconImg;
	public BuildingProductionDataInfo productionDataInfo { get; private set; }
	public ItemStack itemStack { get; private set; }
	public Game.MiscellaneousCategory miscCategory { get; private set; }

	public TextMeshProUGUI rateLbl;
	public TextMeshProUGUI amountLbl;

	private BuildingID buildingTypeId;

	public void Init(BuildingID buildingTypeId, BuildingProductionDataInfo productionDataInfo, ItemStack itemStack) {
		this.buildingTypeId = buildingTypeId;
		this.productionDataInfo = productionDataInfo;
		this.itemStack = itemStack;

		itemIconImg.sprite = IconManager.instance.GetSpriteIcon(itemStack.itemTypeId);

		Refresh();
	}

	public void Init(BuildingID buildingTypeId, BuildingProductionDataInfo productionDataInfo, Game.MiscellaneousCategory miscCategory) {
		this.buildingTypeId = buildingTypeId;
		this.productionDataInfo = productionDataInfo;
		this.miscCategory = miscCategory;
		// With no stack, Refresh blanks both labels for a miscellaneous output.
		itemStack = null;

		itemIconImg.sprite = IconManager.instance.GetSpriteIcon(miscCategory);

		Refresh();
	}

	public void UnInit() {
		productionDataInfo = null;
		itemStack = null;
		miscCategory = Game.MiscellaneousCategory._NONE;
	}

	public void Refresh() {
		if(itemStack != null && itemStack.quantity > 0) {
			// Rate text is built from the data info using the player's speed multiplier for this
			// building type. A multiplier of 1.25 tints the label with the boost colour; 1.0
			// leaves it white.
			float outputMultiplier = Player.me.GetBuildingProductionSpeedMultiplier(buildingTypeId);
			this.rateLbl.text = productionDataInfo.GetUncachedOutputDisplayRate(itemStack.itemTypeId, outputMultiplier);
			rateLbl.color = outputMultiplier > 1f ? ResourceSingleton<GameColours>.Instance.MONUMENT_BOOST : Color.white;
			// The quantity label is optional, so it is null-checked in both branches.
			if(amountLbl != null)
				amountLbl.text = "x" + itemStack.quantity.ToString();
		}
		else {
			rateLbl.text = "";
			if(amountLbl != null)
				amountLbl.text = "";
		}
	}
}

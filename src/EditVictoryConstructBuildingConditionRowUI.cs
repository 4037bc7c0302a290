/*
 * Lets the player edit a construct-building victory condition in a pooled row. Init shows the
 * condition's amount and building. The arrow buttons step the chosen building through the
 * BuildingID values and wrap at both ends, but the condition itself only changes on confirm.
 */
using System;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// Edits a construct-building condition: how many of which building. Confirm writes both into the
/// condition when the amount is a whole number above 0.
/// </summary>
public class EditVictoryConstructBuildingConditionRowUI : AssetPoolItem
{
	public TMP_InputField amountInputField;
	public TextMeshProUGUI buildingLbl;

	public event Action<ScenarioVictoryConditionInfo> onConfirm;

	ScenarioVictoryConstructBuildingsInfo victoryConditionInfo;
	/// <summary>
	/// The chosen building, held apart from the condition until confirm writes it back.
	/// </summary>
	BuildingID buildingTypeId;

	//---------------------------------------------------------------------------------------------------
	public void Init(List<ScenarioVictoryConditionInfo> victoryConditionInfos, ScenarioVictoryConstructBuildingsInfo victoryConditionInfo)
	{
		this.victoryConditionInfo = victoryConditionInfo;
		amountInputField.text = victoryConditionInfo.amount.ToString();
		SetBuilding(victoryConditionInfo.buildingTypeId);
	}

	//---------------------------------------------------------------------------------------------------
	void SetBuilding(BuildingID buildingTypeId)
	{
		this.buildingTypeId = buildingTypeId;
		buildingLbl.text = Lexicon.GetName(buildingTypeId);
	}

	//---------------------------------------------------------------------------------------------------
	public override void Deactivate()
	{
		base.Deactivate();
		// Listeners are cleared on deactivation, so a reused row never calls its previous owner.
		onConfirm = null;
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickNextBuilding()
	{
		int count = Enum.GetValues(typeof(BuildingID)).Length;
		// Steps by value, wrapping around; from Harbour, at 13 of 14, (13 + 1) % 14 gives 0, which
		// is Space_Port.
		SetBuilding((BuildingID)(((int)buildingTypeId + 1) % count));
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickPreviousBuilding()
	{
		int count = Enum.GetValues(typeof(BuildingID)).Length;
		// Adding count before subtracting keeps the result from going negative; from Space_Port,
		// (0 + 14 - 1) % 14 gives 13, which is Harbour.
		SetBuilding((BuildingID)(((int)buildingTypeId + count - 1) % count));
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickConfirm()
	{
		if (int.TryParse(amountInputField.text, out int amount) && amount > 0)
		{
			victoryConditionInfo.amount = amount;
			victoryConditionInfo.buildingTypeId = buildingTypeId;
			onConfirm?.Invoke(victoryConditionInfo);
		}
	}
}

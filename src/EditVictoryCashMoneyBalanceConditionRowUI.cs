/*
 * Lets the player edit the target amount of a cash-balance victory condition in a pooled row. Init
 * keeps the condition and shows its target in invariant-culture text, and confirming parses the
 * text the same way, so a decimal point reads the same in every locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;

/// <summary>
/// Edits a cash-balance condition's target. Confirm writes it into the condition when it is a
/// number above 0.
/// </summary>
public class EditVictoryCashMoneyBalanceConditionRowUI : AssetPoolItem
{
	public TMP_InputField amountInputField;

	public event Action<ScenarioVictoryConditionInfo> onConfirm;

	ScenarioVictoryCashMoneyBalanceInfo victoryConditionInfo;

	//---------------------------------------------------------------------------------------------------
	public void Init(List<ScenarioVictoryConditionInfo> victoryConditionInfos, ScenarioVictoryCashMoneyBalanceInfo victoryConditionInfo)
	{
		this.victoryConditionInfo = victoryConditionInfo;
		amountInputField.text = victoryConditionInfo.targetAmount.ToString(CultureInfo.InvariantCulture);
	}

	//---------------------------------------------------------------------------------------------------
	public override void Deactivate()
	{
		base.Deactivate();
		// Listeners are cleared on deactivation, so a reused row never calls its previous owner.
		onConfirm = null;
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickConfirm()
	{
		if (float.TryParse(amountInputField.text, NumberStyles.Float, CultureInfo.InvariantCulture, out float amount) && amount > 0)
		{
			victoryConditionInfo.targetAmount = amount;
			onConfirm?.Invoke(victoryConditionInfo);
		}
	}
}

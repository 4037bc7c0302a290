/*
 * Shows one condition's description and, on a remove click, passes that condition object to
 * onRemove subscribers. Deactivate drops all subscribers before the base step, so a pooled row
 * that is reused never calls a handler from its earlier use.
 */
using System;
using TMPro;

/// <summary>
/// One victory condition of the edited map, with its description and a remove button.
/// </summary>
public class MapEditorVictoryConditionsPanelRowUI : AssetPoolItem
{
	public event Action<ScenarioVictoryConditionInfo> onRemove;

	public TextMeshProUGUI descriptionLbl;

	ScenarioVictoryConditionInfo victoryConditionInfo;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryConditionInfo victoryConditionInfo)
	{
		this.victoryConditionInfo = victoryConditionInfo;
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}

	//---------------------------------------------------------------------------------------------------
	public override void Deactivate()
	{
		onRemove = null;
		base.Deactivate();
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickRemove()
	{
		// Does nothing when no one is subscribed.
		onRemove?.Invoke(victoryConditionInfo);
	}
}

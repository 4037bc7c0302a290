/*
 * Shows the description it is given and keeps the condition it was built from, readable through a
 * property that only Init sets.
 */
using TMPro;

/// <summary>
/// A map's victory condition, as its description.
/// </summary>
public class ScenarioManagerPanelVictoryConditionRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	public ScenarioVictoryConditionInfo victoryConditionInfo { get; private set; }

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryConditionInfo victoryConditionInfo, string description)
	{
		this.victoryConditionInfo = victoryConditionInfo;
		descriptionLbl.text = description;
	}
}

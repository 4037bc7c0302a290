using TMPro;

/// <summary>
/// The mission goal of the trader reputation to reach.
/// </summary>
public class GameScenarioPanelTraderReputationUI : CorePanelUI
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryTraderReputationInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
		gameObject.SetActive(true);
	}
}

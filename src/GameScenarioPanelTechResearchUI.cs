using TMPro;

/// <summary>
/// The mission goal of the tech to research.
/// </summary>
public class GameScenarioPanelTechResearchUI : CorePanelUI
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryResearchedTechInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
		gameObject.SetActive(true);
	}
}

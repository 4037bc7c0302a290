using TMPro;

/// <summary>
/// The mission goal of what to hold in the colony's territory.
/// </summary>
public class GameScenarioPanelObjectInTerritoryUI : BaseMonoBehaviour
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Add(ScenarioVictoryHoldEntityInTerritoryInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
		gameObject.SetActive(true);
	}
}

using TMPro;

/// <summary>
/// The boats to build, one line per goal added between Init and CompleteInit; shown when there is
/// one.
/// </summary>
public class GameScenarioPanelConstructBoatsUI : CorePanelUI
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init()
	{
		descriptionLbl.text = "";
	}

	//---------------------------------------------------------------------------------------------------
	public void Add(ScenarioVictoryConstructBoatsInfo victoryConditionInfo)
	{
		descriptionLbl.text += (descriptionLbl.text == "" ? "" : "\n") + victoryConditionInfo.GetDescription();
	}

	//---------------------------------------------------------------------------------------------------
	public void CompleteInit()
	{
		gameObject.SetActive(descriptionLbl.text != "");
	}
}

using TMPro;

/// <summary>
/// A pooled row of the mission goals: the buildings to build.
/// </summary>
public class GameScenarioVictoryConstructBuildingsRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryConstructBuildingsInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

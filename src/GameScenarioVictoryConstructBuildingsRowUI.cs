using TMPro;

/// <summary>
/// A row of the victory-condition lists: a construct-buildings condition and its description.
/// </summary>
public class GameScenarioVictoryConstructBuildingsRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	public void Init(ScenarioVictoryConstructBuildingsInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

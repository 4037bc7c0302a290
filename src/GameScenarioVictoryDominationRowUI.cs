using TMPro;

/// <summary>
/// A row of the victory-condition lists: a domination condition and its description.
/// </summary>
public class GameScenarioVictoryDominationRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	public void Init(ScenarioVictoryDominationInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

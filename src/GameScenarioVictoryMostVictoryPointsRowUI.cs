using TMPro;

/// <summary>
/// A row of the victory-condition lists: a most-victory-points condition and its description.
/// </summary>
public class GameScenarioVictoryMostVictoryPointsRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	public void Init(ScenarioVictoryMostVictoryPointsInfo victoryConditionInfo, bool useEnglishOverride = false)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription(useEnglishOverride);
	}
}

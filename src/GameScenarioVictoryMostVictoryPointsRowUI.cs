using TMPro;

/// <summary>
/// A pooled row of the mission goals: the most victory points when time is up.
/// </summary>
public class GameScenarioVictoryMostVictoryPointsRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryMostVictoryPointsInfo victoryConditionInfo, bool useEnglishOverride = false)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription(useEnglishOverride);
	}
}

using TMPro;

/// <summary>
/// A pooled row of the mission goals: the colonies to defeat.
/// </summary>
public class GameScenarioVictoryDominationRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryDominationInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

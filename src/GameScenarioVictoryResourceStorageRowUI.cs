using TMPro;

/// <summary>
/// A pooled row of the mission goals: the resources to store.
/// </summary>
public class GameScenarioVictoryResourceStorageRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryResourceStorageInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

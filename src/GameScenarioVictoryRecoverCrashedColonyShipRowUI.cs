using TMPro;

/// <summary>
/// A pooled row of the mission goals: the crashed colony ships to recover.
/// </summary>
public class GameScenarioVictoryRecoverCrashedColonyShipRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryRecoverCrashedColonyShipInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

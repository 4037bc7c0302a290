using TMPro;

/// <summary>
/// A pooled row of the mission goals: the most cash when time is up.
/// </summary>
public class GameScenarioVictoryMostCashMoneyRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryMostCashMoneyInfo victoryConditionInfo, bool useEnglishOverride = false)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription(useEnglishOverride);
	}
}

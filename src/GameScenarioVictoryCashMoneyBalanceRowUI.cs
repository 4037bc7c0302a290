using TMPro;

/// <summary>
/// A pooled row of the mission goals: the cash to have.
/// </summary>
public class GameScenarioVictoryCashMoneyBalanceRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryCashMoneyBalanceInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

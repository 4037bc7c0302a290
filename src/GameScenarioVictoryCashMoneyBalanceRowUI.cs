using TMPro;

/// <summary>
/// A row of the victory-condition lists: a cash balance condition and its description.
/// </summary>
public class GameScenarioVictoryCashMoneyBalanceRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	public void Init(ScenarioVictoryCashMoneyBalanceInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

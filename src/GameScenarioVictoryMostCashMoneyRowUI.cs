using TMPro;

/// <summary>
/// A row of the victory-condition lists: a most-cash condition and its description.
/// </summary>
public class GameScenarioVictoryMostCashMoneyRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	public void Init(ScenarioVictoryMostCashMoneyInfo victoryConditionInfo, bool useEnglishOverride = false)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription(useEnglishOverride);
	}
}

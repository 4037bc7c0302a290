using TMPro;

/// <summary>
/// A pooled row of the mission goals: the market contracts to supply.
/// </summary>
public class GameScenarioVictoryFulfilMarketContractsRowUI : AssetPoolItem
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryFulfilMarketContractsInfo victoryConditionInfo)
	{
		descriptionLbl.text = victoryConditionInfo.GetDescription();
	}
}

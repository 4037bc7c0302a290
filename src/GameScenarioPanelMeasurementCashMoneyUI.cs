using TMPro;

/// <summary>
/// What the game measures: the cash balance.
/// </summary>
public class GameScenarioPanelMeasurementCashMoneyUI : BaseMonoBehaviour
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioVictoryMeasurementCashMoneyInfo victoryMeasurementInfo)
	{
		descriptionLbl.text = victoryMeasurementInfo.GetDescription();
	}
}

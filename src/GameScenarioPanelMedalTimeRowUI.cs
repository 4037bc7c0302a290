using TMPro;

/// <summary>
/// A medal and the time by which the mission must be won to earn it.
/// </summary>
public class GameScenarioPanelMedalTimeRowUI : BaseMonoBehaviour
{
	public TextMeshProUGUI medalLbl;
	public TextMeshProUGUI timeLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(VictoryMedalType medalType, int ticks)
	{
		medalLbl.text = medalType.ToName();
		timeLbl.text = ticks.FormatGameTime();
	}
}

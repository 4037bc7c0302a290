using I2.Loc;
using TMPro;

/// <summary>
/// A challenge tier (0 legendary, 1 champion, 2 expert) and the time by which it must be won.
/// </summary>
public class GameScenarioPanelChallengeLevelRowUI : BaseMonoBehaviour
{
	public TextMeshProUGUI levelLbl;
	public TextMeshProUGUI timeLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(int level, int ticks)
	{
		levelLbl.text = LocalizationManager.GetTranslation("ChallengeLevel" + level);
		timeLbl.text = ticks.FormatGameTime();
	}
}

using I2.Loc;
using TMPro;
using UnityEngine;

/// <summary>
/// One tier of a challenge: its name, the time by which it must be won, and whether the player has
/// won it.
/// </summary>
public class ChallengePanelUIChallengeAchievementRowUI : BaseMonoBehaviour
{
	public TextMeshProUGUI levelLbl;
	public TextMeshProUGUI timeLbl;
	public GameObject achievedGrp;

	//---------------------------------------------------------------------------------------------------
	public void Init(int challengeId, int tierIndex, AchievementID achievementId)
	{
		levelLbl.text = LocalizationManager.GetTranslation("ChallengeLevel" + tierIndex);
		timeLbl.text = AchievementTimeLimits.timeLimitDict[achievementId].FormatGameTime();
		achievedGrp.SetActive(ProjectRomeUser.me.achievements.Contains(achievementId));
	}
}

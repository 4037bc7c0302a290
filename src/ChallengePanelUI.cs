/*
 * Shows the current scenario's challenge: a translated name, a translated task, and one row per
 * achievement. InitGame opens the panel only when the game has challenges enabled and closes it
 * otherwise. Refresh maps the scenario id to a challenge id, builds translation keys from it, and
 * fills the fixed rowUIs array.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;

public class ChallengePanelUI : CorePanelUI
{
	public TextMeshProUGUI headerLbl;
	public TextMeshProUGUI descriptionLbl;

	[Header ("Panels")]
	public ChallengePanelUIChallengeAchievementRowUI[] rowUIs;

	public override void InitGame ()
	{
		base.InitGame ();
		// Shown for the whole of a challenge game only.
		if (Game.instance.isChallengeEnabled) {
			Activate ();
		} else {
			Close ();
		}
	}

	public override void Activate (float customRefreshDelay = -1f)
	{
		base.Activate ();
		Refresh ();
	}

	void Refresh ()
	{
		var scenarioId = Game.instance.scenarioData.scenarioId;
		// The dictionary indexer throws KeyNotFoundException if this scenario has no challenge
		// entry.
		var challengeId = ChallengeData.scenarioChallengeDict [scenarioId];
		var rowDatas = ChallengeData.challengeAchievementDict [challengeId];
		// Keys take the form "Challenge_" + id + "_Name" and "Challenge_" + id + "_Task".
		headerLbl.text = LocalizationManager.GetTranslation ("Challenge_" + challengeId + "_Name");
		descriptionLbl.text = LocalizationManager.GetTranslation ("Challenge_" + challengeId + "_Task");
		for (int rowI = 0; rowI < rowUIs.Length; rowI++) {
			var rowUI = rowUIs [rowI];
			// Rows are filled in reverse. With 3 row UIs, rowUIs[0] gets achievement 2 and
			// rowUIs[2] gets achievement 0. The achievement list needs at least rowUIs.Length
			// entries.
			var adjustedRowI = rowUIs.Length - 1 - rowI;
			rowUI.Init (challengeId, adjustedRowI, ChallengeData.challengeAchievementDict [challengeId] [adjustedRowI]);
		}
	}

	public override void Close ()
	{
		base.Close ();
	}
}

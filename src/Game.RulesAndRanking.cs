using System.Linq;

/// <summary>
/// The sandbox rules a running game changes, and how a frontier is ranked.
/// </summary>
public partial class Game
{
	/// <summary>
	/// Stored in frontierScoreMode as its number: the same order as RankingsWindow.FrontierScoreMode.
	/// </summary>
	public enum FrontierScoreMode
	{
		Time,
		Score,
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The player's result as the rankings order it, lowest first: the tick the game was completed
	/// at, or in score mode int.MaxValue less the measured score.
	/// </summary>
	public int GetRankedResult(Player player)
	{
		return frontierScoreMode == (int)FrontierScoreMode.Score ? int.MaxValue - victoryData.victoryMeasurements.Sum(measurement => measurement.GetScore(player)) : player.gameCompleteData.gameCompleteTick;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The local player's game is complete: a frontier keeps its result in the profile when it is the
	/// best, a won challenge registers each tier it was won within the time of, and the score is
	/// submitted (the submitting window then opens the results).
	/// </summary>
	public void RegisterGameComplete(Player player)
	{
		if (player != Player.me)
		{
			return;
		}
		if (!string.IsNullOrEmpty(activeFrontierId))
		{
			ProjectRomeUser.me.RegisterBestFrontierTime(activeFrontierId.ToFrontierRankingsId(), GetRankedResult(player));
		}
		if (isChallengeEnabled && player.gameCompleteData.hasWon)
		{
			foreach (AchievementID achievementId in ChallengeData.challengeAchievementDict[ChallengeData.scenarioChallengeDict[scenarioData.scenarioId]])
			{
				if (player.gameCompleteData.gameCompleteTick <= AchievementTimeLimits.timeLimitDict[achievementId])
				{
					ProjectRomeUser.me.RegisterAchievement(achievementId, -1);
				}
			}
		}
		MiroRix.UI.WindowManager.instance.OpenWindow<SubmittingHighScoreWindow>();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The game's fog follows the environment variable again.
	/// </summary>
	public void RefreshAllFogOfWar()
	{
		environmentVariables.Apply();
	}

	//---------------------------------------------------------------------------------------------------
	public void ChangeMarketEnabled(bool isEnabled)
	{
		isMarketEnabled = isEnabled;
	}
}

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
	/// A frontier completed by the local player keeps its result in the profile when it is the best.
	/// </summary>
	public void RegisterFrontierComplete(Player player)
	{
		if (player == Player.me && !string.IsNullOrEmpty(activeFrontierId))
		{
			ProjectRomeUser.me.RegisterBestFrontierTime(activeFrontierId.ToFrontierRankingsId(), GetRankedResult(player));
		}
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

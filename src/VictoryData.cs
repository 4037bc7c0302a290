using System.Collections.Generic;

/// <summary>
/// How a game is won: its victory conditions, alone or in groups, and its measurements.
/// </summary>
public class VictoryData
{
	public List<ScenarioVictoryConditionInfo> victoryConditions = new List<ScenarioVictoryConditionInfo>();
	/// <summary>
	/// A networked match's conditions in groups, as its host set them; null otherwise.
	/// </summary>
	public List<ScenarioVictoryConditionGroup> victoryConditionGroups;

	/// <summary>
	/// A player who meets every condition, alone or with its team, has won; the tick is recorded
	/// once.
	/// </summary>
	public void RecheckVictoryConditions(Player player)
	{
		if (player.gameCompleteData.hasWon || victoryConditions.Count == 0)
		{
			return;
		}
		foreach (ScenarioVictoryConditionInfo condition in victoryConditions)
		{
			if (!condition.HasMet(player) && (player.team == null || !condition.HasMet(player.team)))
			{
				return;
			}
		}
		player.gameCompleteData.hasWon = true;
		player.gameCompleteData.gameCompleteTick = Game.instance.gameTick;
	}
}

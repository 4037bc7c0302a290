using System.Collections.Generic;
using System.Linq;

/// <summary>
/// How a game is won: its victory conditions, alone or in groups, and its measurements.
/// </summary>
public class VictoryData
{
	public List<ScenarioVictoryConditionInfo> victoryConditions = new List<ScenarioVictoryConditionInfo>();
	/// <summary>
	/// Null when the conditions are not grouped.
	/// </summary>
	public List<ScenarioVictoryConditionGroup> victoryConditionGroups;
	public List<ScenarioVictoryMeasurementInfo> victoryMeasurements = new List<ScenarioVictoryMeasurementInfo>();
	/// <summary>
	/// The tick by which a medal is won, for each medal the scenario gives.
	/// </summary>
	public Dictionary<VictoryMedalType, int> victoryMedalTimeBoundariesDict = new Dictionary<VictoryMedalType, int>();

	/// <summary>
	/// The conditions become those of the scenario as it is now (the core scenario, else the one the
	/// game was started from), at the game's difficulty, else its normal ones.
	/// </summary>
	public void ReassignVictoryConditionsFromLatestScenarioGame()
	{
		ScenarioGame scenarioGame = ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(Game.instance.scenarioData.scenarioId) ?? Game.instance.currentGameplayScenarioGame;
		if (scenarioGame != null)
		{
			victoryConditions = new List<ScenarioVictoryConditionInfo>(scenarioGame.scenarioData.GetPlayedVictoryConditions(Game.instance.scenarioData.difficulty));
		}
	}

	/// <summary>
	/// A player who meets every condition, alone or with its team, has won; when the conditions are
	/// grouped, every condition of one group is enough. The tick is recorded once.
	/// </summary>
	public void RecheckVictoryConditions(Player player)
	{
		IEnumerable<List<ScenarioVictoryConditionInfo>> ways = victoryConditionGroups != null ? victoryConditionGroups.Select(group => group.victoryConditionInfos) : new[] { victoryConditions };
		if (player.gameCompleteData.hasWon || !ways.Any(conditions => conditions.Count > 0 && conditions.All(condition => condition.HasMet(player) || (player.team != null && condition.HasMet(player.team)))))
		{
			return;
		}
		player.gameCompleteData.hasWon = true;
		player.gameCompleteData.gameCompleteTick = Game.instance.gameTick;
		Game.instance.RegisterGameComplete(player);
	}
}

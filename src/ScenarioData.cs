using System.Collections.Generic;

/// <summary>
/// What a scenario is: its id, how hard, its players, and how it is won at each difficulty.
/// </summary>
public class ScenarioData
{
	public ScenarioID scenarioId = ScenarioID._NO_SCENARIO;
	public ScenarioDifficulty difficulty;
	public bool isMilitary;
	public List<ScenarioPlayer> players = new List<ScenarioPlayer>();
	public Dictionary<ScenarioDifficulty, List<ScenarioVictoryConditionInfo>> victoryConditions = new Dictionary<ScenarioDifficulty, List<ScenarioVictoryConditionInfo>>();

	/// <summary>
	/// Only military scenarios keep a difficulty of their own.
	/// </summary>
	public bool IsMilitary()
	{
		return isMilitary;
	}

	/// <summary>
	/// The conditions for the difficulty; an empty list for a difficulty that has none yet.
	/// </summary>
	public List<ScenarioVictoryConditionInfo> GetVictoryConditions(ScenarioDifficulty difficulty)
	{
		List<ScenarioVictoryConditionInfo> conditions;
		if (!victoryConditions.TryGetValue(difficulty, out conditions))
		{
			conditions = victoryConditions[difficulty] = new List<ScenarioVictoryConditionInfo>();
		}
		return conditions;
	}
}

using System.Collections.Generic;

public class MultiplayerGameSettings
{
	public enum GameType
	{
	}

	public string gameId;
	public string scenarioName;
	/// <summary>
	/// 0 for no time limit.
	/// </summary>
	public int timeLimitInMonths;
	/// <summary>
	/// A player wins by meeting every condition of any one group.
	/// </summary>
	public List<ScenarioVictoryConditionGroup> victoryConditionGroups = new List<ScenarioVictoryConditionGroup>();
}

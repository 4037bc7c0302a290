using System.Collections.Generic;

/// <summary>
/// Players of a scenario that play together.
/// </summary>
public class ScenarioTeam
{
	public List<ScenarioPlayer> players = new List<ScenarioPlayer>();
}

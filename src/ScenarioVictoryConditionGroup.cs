using System.Collections.Generic;

/// <summary>
/// Victory conditions that are won together: a player must meet every one of the group.
/// </summary>
public class ScenarioVictoryConditionGroup
{
	public List<ScenarioVictoryConditionInfo> victoryConditionInfos = new List<ScenarioVictoryConditionInfo>();
}

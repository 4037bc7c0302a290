using System.Collections.Generic;

/// <summary>
/// Victory conditions that are shown together, apart from the other groups.
/// </summary>
public class ScenarioVictoryConditionGroup
{
	public List<ScenarioVictoryConditionInfo> victoryConditionInfos = new List<ScenarioVictoryConditionInfo>();

	public override string ToString()
	{
		return victoryConditionInfos.PrintList();
	}
}

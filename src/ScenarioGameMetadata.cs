using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The metadata a map carries on the Workshop: the game version it needs, whether it needs the
/// DLC, and its victory conditions with their descriptions.
/// </summary>
public class ScenarioGameMetadata
{
	public class VictoryConditionStr
	{
		public ScenarioVictoryID typeId;
		public string description;

		[JsonIgnore]
		public ScenarioVictoryConditionInfo victoryConditionInfo;
	}

	public int bundleVersion;
	public bool needsDLC1;
	public int playerCount;
	public List<VictoryConditionStr> victoryConditionStrs = new List<VictoryConditionStr>();

	[JsonIgnore]
	public List<ScenarioVictoryConditionInfo> victoryConditions = new List<ScenarioVictoryConditionInfo>();

	/// <summary>
	/// Reads the metadata; each victory condition is made as the class its id names.
	/// </summary>
	public void DecodeFromStr(string str)
	{
		JsonConvert.PopulateObject(str, this);
		victoryConditions.Clear();
		foreach (VictoryConditionStr conditionStr in victoryConditionStrs)
		{
			conditionStr.victoryConditionInfo = SerialiseFactory.Create<ScenarioVictoryConditionInfo>((byte)conditionStr.typeId);
			victoryConditions.Add(conditionStr.victoryConditionInfo);
		}
	}
}

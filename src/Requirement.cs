using System.Collections.Generic;

/// <summary>
/// A condition a floor layer must meet for something to be placed on it.
/// </summary>
public class Requirement
{
	public enum Type
	{
		Terrain_Type,
		IsNotTerrainCategory,
	}

	public Type type;
	public int targetId;
	public HashSet<int> matchIdHash = new HashSet<int>();
}

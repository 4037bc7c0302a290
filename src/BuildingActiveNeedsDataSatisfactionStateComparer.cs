/*
 * Compares BuildingActiveNeedsData.SatisfactionState values directly and hashes each by its
 * underlying number, so distinct values never share a hash. One shared instance serves every
 * collection keyed on that enum.
 */
using System.Collections.Generic;

public class BuildingActiveNeedsDataSatisfactionStateComparer : IEqualityComparer<BuildingActiveNeedsData.SatisfactionState>
{
	public static BuildingActiveNeedsDataSatisfactionStateComparer instance = new BuildingActiveNeedsDataSatisfactionStateComparer();

	public bool Equals(BuildingActiveNeedsData.SatisfactionState x, BuildingActiveNeedsData.SatisfactionState y)
	{
		return x == y;
	}

	public int GetHashCode(BuildingActiveNeedsData.SatisfactionState x)
	{
		return (int)x;
	}
}

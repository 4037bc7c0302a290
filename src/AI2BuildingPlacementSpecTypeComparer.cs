/*
 * Compares AI2BuildingPlacementSpec.Type values directly and hashes each by its underlying number,
 * through one shared instance, for collections keyed on that enum.
 */
using System.Collections.Generic;

public class AI2BuildingPlacementSpecTypeComparer : IEqualityComparer<AI2BuildingPlacementSpec.Type>
{
	public static AI2BuildingPlacementSpecTypeComparer instance = new AI2BuildingPlacementSpecTypeComparer();

	public bool Equals(AI2BuildingPlacementSpec.Type x, AI2BuildingPlacementSpec.Type y)
	{
		return x == y;
	}

	public int GetHashCode(AI2BuildingPlacementSpec.Type x)
	{
		return (int)x;
	}
}

/*
 * Compares WaterContentID values with == and hashes each one by its int value, through one shared
 * static instance.
 */
using System.Collections.Generic;

public class WaterContentIDComparer : IEqualityComparer<WaterContentID>
{
	public static WaterContentIDComparer instance = new WaterContentIDComparer();

	public bool Equals(WaterContentID x, WaterContentID y)
	{
		return x == y;
	}

	public int GetHashCode(WaterContentID x)
	{
		return (int)x;
	}
}

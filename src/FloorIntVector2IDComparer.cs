/*
 * Compares floor coords by x and y and hashes each as (x * 397) ^ y; for example, (1, 2) hashes to
 * 397 ^ 2, which is 399.
 */
using System.Collections.Generic;

public class FloorIntVector2IDComparer : IEqualityComparer<FloorIntVector2>
{
	public static FloorIntVector2IDComparer instance = new FloorIntVector2IDComparer();

	public bool Equals(FloorIntVector2 x, FloorIntVector2 y)
	{
		return x.x == y.x && x.y == y.y;
	}

	public int GetHashCode(FloorIntVector2 x)
	{
		return (x.x * 397) ^ x.y;
	}
}

/*
 * Compares FloraID values directly and hashes each by its number, through one shared instance.
 */
using System.Collections.Generic;

public class FloraIDComparer : IEqualityComparer<FloraID>
{
	public static FloraIDComparer instance = new FloraIDComparer();

	public bool Equals(FloraID x, FloraID y)
	{
		return x == y;
	}

	public int GetHashCode(FloraID x)
	{
		return (int)x;
	}
}

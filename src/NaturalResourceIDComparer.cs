/*
 * Plain equality with the integer value as hash: COAL hashes to 3, counting from _NONE at 0.
 */
using System.Collections.Generic;

public class NaturalResourceIDComparer : IEqualityComparer<NaturalResourceID>
{
	public static NaturalResourceIDComparer instance = new NaturalResourceIDComparer();

	public bool Equals(NaturalResourceID x, NaturalResourceID y)
	{
		return x == y;
	}

	public int GetHashCode(NaturalResourceID x)
	{
		return (int)x;
	}
}

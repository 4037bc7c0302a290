/*
 * Compares ItemID values by plain equality and hashes each to its integer value.
 */
using System.Collections.Generic;

public class ItemIDComparer : IEqualityComparer<ItemID>
{
	public static ItemIDComparer instance = new ItemIDComparer();

	public bool Equals(ItemID x, ItemID y)
	{
		return x == y;
	}

	public int GetHashCode(ItemID x)
	{
		return (int)x;
	}
}

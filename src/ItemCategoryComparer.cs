/*
 * Equality comparer for Item.Category: plain equality, the integer value as hash, and one shared
 * instance.
 */
using System.Collections.Generic;

public class ItemCategoryComparer : IEqualityComparer<Item.Category>
{
	public static ItemCategoryComparer instance = new ItemCategoryComparer();

	public bool Equals(Item.Category x, Item.Category y)
	{
		return x == y;
	}

	public int GetHashCode(Item.Category x)
	{
		return (int)x;
	}
}

/*
 * Maps item types to the amounts a building has stored; an item with no entry reads as 0 instead
 * of throwing.
 */
using System.Collections.Generic;

public class BuildingStorageData
{
	public enum TemporaryStorageMode
	{
	}

	public enum DefaultMode
	{
	}

	public Building building;
	public Dictionary<ItemID, int> storedItemAmountDict = new Dictionary<ItemID, int>();

	public int GetStoredAmountOfItem(ItemID itemTypeId)
	{
		int amount;
		return storedItemAmountDict.TryGetValue(itemTypeId, out amount) ? amount : 0;
	}
}

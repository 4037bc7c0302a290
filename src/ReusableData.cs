/*
 * Pools lists of four element types, with one stack each. Get pops a released list, or allocates a
 * new one when the stack is empty; Release clears a list and pushes it back. A caller must stop
 * using a list once it is released, because the next Get hands out that same object. Releasing one
 * list twice puts it in the stack twice. FormatString only forwards to string.Format.
 */
using System.Collections.Generic;

/// <summary>
/// Shared helpers that the UI calls on every refresh.
/// </summary>
public static class ReusableData
{
	static Stack<List<Building>> buildingLists = new Stack<List<Building>>();

	/// <summary>
	/// An empty list to borrow; give it back with Release.
	/// </summary>
	public static List<Building> GetBuildingList()
	{
		return buildingLists.Count > 0 ? buildingLists.Pop() : new List<Building>();
	}

	public static void Release(List<Building> list)
	{
		// Cleared here so every borrowed list starts empty.
		list.Clear();
		buildingLists.Push(list);
	}

	static Stack<List<FloorTileLayerDirectionsItem>> directionsLists = new Stack<List<FloorTileLayerDirectionsItem>>();

	public static List<FloorTileLayerDirectionsItem> GetFloorTileLayerDirectionsItemList()
	{
		return directionsLists.Count > 0 ? directionsLists.Pop() : new List<FloorTileLayerDirectionsItem>();
	}

	public static void Release(List<FloorTileLayerDirectionsItem> list)
	{
		list.Clear();
		directionsLists.Push(list);
	}

	static Stack<List<Item>> itemLists = new Stack<List<Item>>();

	public static List<Item> GetItemList()
	{
		return itemLists.Count > 0 ? itemLists.Pop() : new List<Item>();
	}

	public static void Release(List<Item> list)
	{
		list.Clear();
		itemLists.Push(list);
	}

	static Stack<List<ItemStack>> itemStackLists = new Stack<List<ItemStack>>();

	public static List<ItemStack> GetItemStackList()
	{
		return itemStackLists.Count > 0 ? itemStackLists.Pop() : new List<ItemStack>();
	}

	public static void Release(List<ItemStack> list)
	{
		list.Clear();
		itemStackLists.Push(list);
	}

	public static string FormatString(string format, params object[] args)
	{
		return string.Format(format, args);
	}
}

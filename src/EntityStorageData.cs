using System;
using System.Collections.Generic;

/// <summary>
/// What an entity carries: the items on board, up to its capacity, and the items on their way to
/// be loaded.
/// </summary>
public class EntityStorageData
{
	public enum StorageType
	{
	}

	public enum ExpectChangeType
	{
	}

	public int capacity;
	public List<Item> storedItems = new List<Item>();
	public List<Item> destinedItems = new List<Item>();

	public event Action<EntityStorageData, Item> onAddItem;
	public event Action<EntityStorageData, Item, bool> onRemoveItem;
	public event Action<EntityStorageData, Item, ExpectChangeType> onExpectItemChanged;

	/// <summary>
	/// The item comes on board; it is no longer waiting to be loaded.
	/// </summary>
	public void AddItem(Item item)
	{
		destinedItems.Remove(item);
		storedItems.Add(item);
		onAddItem?.Invoke(this, item);
	}

	public int GetStoredItemCount()
	{
		return storedItems.Count;
	}

	public int GetDestinedItemCount()
	{
		return destinedItems.Count;
	}

	public void GetAllStoredItems(List<Item> outItems)
	{
		outItems.AddRange(storedItems);
	}

	public void GetStoredItemStacks(List<ItemStack> outItemStacks)
	{
		AddItemStacks(storedItems, outItemStacks);
	}

	public void GetDestinedItemStacks(List<ItemStack> outItemStacks)
	{
		AddItemStacks(destinedItems, outItemStacks);
	}

	/// <summary>
	/// One stack for each item type, in the order the types first come.
	/// </summary>
	static void AddItemStacks(List<Item> items, List<ItemStack> outItemStacks)
	{
		foreach (Item item in items)
		{
			ItemStack itemStack = outItemStacks.Find(stack => stack.itemTypeId == item.typeId);
			if (itemStack == null)
			{
				outItemStacks.Add(itemStack = new ItemStack(item.typeId, 0));
			}
			itemStack.quantity++;
		}
	}
}

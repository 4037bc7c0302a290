/*
 * Pools AssetPoolItem components by type and is reached through a resource singleton. Get takes
 * the most recently freed item of that type; failing that, it copies the first prefab that is a T,
 * and failing that, it builds a new GameObject with a T added. In every case the item is
 * unparented and listed as live. ResetItem and ResetItems call Deactivate on items, and Return
 * moves an item from the live list back to the free list under this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out pooled items by type, reusing a returned one before creating another, and takes
/// live items back. A new item is a copy of the scene's prefab of its type, else a new object.
/// </summary>
public class AssetPoolManager : BaseMonoBehaviour
{
	public static AssetPoolManager Instance => ResourceSingleton<AssetPoolManager>.Instance;

	public List<AssetPoolItem> prefabs;

	Dictionary<Type, List<AssetPoolItem>> freeItems = new Dictionary<Type, List<AssetPoolItem>>();
	Dictionary<Type, List<AssetPoolItem>> liveItems = new Dictionary<Type, List<AssetPoolItem>>();

	//---------------------------------------------------------------------------------------------------
	public T Get<T>() where T : AssetPoolItem
	{
		List<AssetPoolItem> free = Items(freeItems, typeof(T));
		T item;
		if (free.Count > 0)
		{
			// Taking from the end keeps removal cheap and reuses the item freed last.
			item = (T)free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}
		else
		{
			T prefab = prefabs.Find(p => p is T) as T;
			if (prefab != null)
			{
				item = Instantiate(prefab, transform);
				// The new copy starts inactive, so the caller decides when to turn it on.
				item.gameObject.SetActive(false);
			}
			else
			{
				var go = new GameObject(typeof(T).Name);
				go.SetActive(false);
				// The object is inactive when AddComponent runs, so Unity holds back the
				// component's Awake until the object is activated.
				go.transform.SetParent(transform, false);
				item = go.AddComponent<T>();
			}
		}
		// Items in use sit outside the pool's hierarchy; Return parents them back under the pool.
		item.transform.SetParent(null, false);
		Items(liveItems, typeof(T)).Add(item);
		return item;
	}

	//---------------------------------------------------------------------------------------------------
	public void ResetItem<T>(T item) where T : AssetPoolItem
	{
		item.Deactivate();
	}

	//---------------------------------------------------------------------------------------------------
	public void ResetItems<T>() where T : AssetPoolItem
	{
		// ToArray takes a copy first, so the loop still completes if Deactivate leads to items
		// being removed from the live list.
		foreach (var item in Items(liveItems, typeof(T)).ToArray())
		{
			item.Deactivate();
		}
	}

	//---------------------------------------------------------------------------------------------------
	internal void Return(AssetPoolItem item)
	{
		// An item that is not in the live list, such as one already returned, is ignored, so a
		// second return cannot add it to the free list twice.
		if (!Items(liveItems, item.GetType()).Remove(item)) return;
		item.transform.SetParent(transform, false);
		Items(freeItems, item.GetType()).Add(item);
	}

	//---------------------------------------------------------------------------------------------------
	static List<AssetPoolItem> Items(Dictionary<Type, List<AssetPoolItem>> dict, Type type)
	{
		// The first lookup for a type creates and stores an empty list, so callers never receive
		// null.
		if (!dict.TryGetValue(type, out var list))
		{
			list = new List<AssetPoolItem>();
			dict[type] = list;
		}
		return list;
	}
}

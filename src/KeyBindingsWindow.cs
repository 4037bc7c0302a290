/*
 * Opening copies the profile's bindings into a working map and draws one pooled row per hotkey;
 * rows send new keys back through UpdateHotKey, which edits only that copy and re-marks every row.
 * Closing writes the copy into the profile, saves it, and returns the rows to the pool. OnDoEdit
 * keeps the other rows out of edit mode.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroRix.UI;
using UnityEngine;

/// <summary>
/// Lists a row per hotkey over the map of bindings being edited, which starts from the user's and
/// is kept in the user's profile on close. A key bound to two hotkeys marks both rows and shows a
/// warning.
/// </summary>
public class KeyBindingsWindow : ProjectRomeWindow
{
	public Transform rowHolderTfm;
	public KeyBindingsWindowAlreadyAssignedUI alreadyAssignedUI;

	/// <summary>
	/// Working copy; the profile's map is not touched until close.
	/// </summary>
	Dictionary<HotKeyID, KeyCode> tempHotKeyDict = new Dictionary<HotKeyID, KeyCode>();
	List<KeyBindingsWindowBindingRowUI> rows = new List<KeyBindingsWindowBindingRowUI>();

	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessOpen(WindowParams parameters)
	{
		tempHotKeyDict.Clear();
		foreach (var hotKeyId in EnumUtil.GetValues<HotKeyID>())
		{
			tempHotKeyDict[hotKeyId] = ProjectRomeUser.me.hotKeys[hotKeyId];
			var row = ResourceSingleton<AssetPoolManager>.Instance.Get<KeyBindingsWindowBindingRowUI>();
			row.Init(this, hotKeyId);
			row.Activate(rowHolderTfm);
			rows.Add(row);
		}
		// Runs only after every row exists, since each row's mark depends on the whole map.
		RefreshRows();
		alreadyAssignedUI.Hide();
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessClose()
	{
		// Copied, not assigned: the next open clears tempHotKeyDict, which would otherwise empty
		// the profile's map too.
		ProjectRomeUser.me.hotKeys = new Dictionary<HotKeyID, KeyCode>(tempHotKeyDict);
		ProjectRomeUser.me.Save();
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<KeyBindingsWindowBindingRowUI>();
		// Open adds rows without clearing, so this clear keeps one row per hotkey.
		rows.Clear();
		alreadyAssignedUI.Hide();
		return base.ProcessClose();
	}

	//---------------------------------------------------------------------------------------------------
	void RefreshRows()
	{
		foreach (var row in rows)
		{
			KeyCode keyCode = tempHotKeyDict[row.hotKeyId];
			// Example: two hotkeys both on one key give a count of 2, so both rows are marked; a
			// key used once counts 1.
			row.RefreshHotKey(tempHotKeyDict, tempHotKeyDict.Count(pair => pair.Value == keyCode) > 1);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void UpdateHotKey(KeyBindingsWindowBindingRowUI row, KeyCode keyCode)
	{
		foreach (var pair in tempHotKeyDict)
		{
			if (pair.Key != row.hotKeyId && pair.Value == keyCode)
			{
				alreadyAssignedUI.Init(keyCode, pair.Key);
				// Only the first other hotkey found with this key is named.
				break;
			}
		}
		tempHotKeyDict[row.hotKeyId] = keyCode;
		RefreshRows();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Only one row edits at a time.
	/// </summary>
	public void OnDoEdit(KeyBindingsWindowBindingRowUI editingRow)
	{
		foreach (var row in rows)
		{
			if (row != editingRow)
			{
				row.ForceEndEdit();
			}
		}
	}
}

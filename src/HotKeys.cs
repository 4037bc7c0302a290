using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The default key of each hotkey, and which keys may be bound.
/// </summary>
public static class HotKeys
{
	public static readonly Dictionary<HotKeyID, KeyCode> defaultHotkeys = new Dictionary<HotKeyID, KeyCode>()
	{
		{ HotKeyID.MapEditorSelectGodSculpt, KeyCode.Alpha1 },
		{ HotKeyID.MapEditorSelectPaintTerrain, KeyCode.Alpha2 },
		{ HotKeyID.MapEditorSelectPaintFlora, KeyCode.Alpha3 },
		{ HotKeyID.MapEditorSelectFish, KeyCode.Alpha4 },
		{ HotKeyID.MapEditorSelectPaintNaturalResources, KeyCode.Alpha5 },
		{ HotKeyID.MapEditorSelectPaintMoutainMines, KeyCode.Alpha6 },
		{ HotKeyID.MapEditorSelectRemoveBrush, KeyCode.Alpha7 },
	};

	//---------------------------------------------------------------------------------------------------
	public static bool IsCustomised(HotKeyID hotKeyId, KeyCode keyCode)
	{
		return defaultHotkeys[hotKeyId] != keyCode;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Escape cancels, and no key at all cannot be bound.
	/// </summary>
	public static bool IsValidKeyCode(KeyCode keyCode)
	{
		return keyCode != KeyCode.None && keyCode != KeyCode.Escape;
	}
}

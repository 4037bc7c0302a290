/*
 * One row in the mod management lists, with two toggles: mainTgl for the checked state and
 * selectTgl for selection. Init sets both without firing their change events. Clicks are forwarded
 * to onToggle and onSelect, leaving the owning list to act on them. Deactivate clears both events
 * before the base step, so a pooled row carries no old handlers.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A mod in the choose-active lists: its tick moves it between active and available.
/// </summary>
public class ModBrowserManageRowUI : AssetPoolItem
{
	public Toggle mainTgl;
	public Toggle selectTgl;
	public TextMeshProUGUI titleLbl;

	public event Action<ModBrowserManageRowUI> onSelect;
	public event Action<ModBrowserManageRowUI, bool> onToggle;

	public ModEntry modEntry { get; private set; }
	public string modId { get; private set; }

	//---------------------------------------------------------------------------------------------------
	public void Init(ModEntry modEntry, bool isChecked, bool isSelected, string modId = null)
	{
		this.modEntry = modEntry;
		// An explicit modId wins; otherwise the entry's id is used, and it stays null when both
		// are null.
		this.modId = modId ?? modEntry?.GetUniqueId();
		mainTgl.SetIsOnWithoutNotify(isChecked);
		selectTgl.SetIsOnWithoutNotify(isSelected);
		// A mod not on this machine has nothing to inspect.
		selectTgl.gameObject.SetActive(modEntry != null);
		// Without an entry or its metadata, the id is shown as the title.
		titleLbl.text = modEntry?.metaData != null ? modEntry.metaData.title : this.modId;
	}

	//---------------------------------------------------------------------------------------------------
	public override void Deactivate()
	{
		onSelect = null;
		onToggle = null;
		base.Deactivate();
	}

	//---------------------------------------------------------------------------------------------------
	public void Unselect()
	{
		selectTgl.SetIsOnWithoutNotify(false);
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickToggle(bool isOn)
	{
		onToggle?.Invoke(this, isOn);
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickSelect()
	{
		selectTgl.SetIsOnWithoutNotify(true);
		onSelect?.Invoke(this);
	}
}

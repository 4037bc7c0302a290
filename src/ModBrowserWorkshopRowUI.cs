/*
 * Shows a Workshop item's title from its UGC details, with a selection toggle. Init and Unselect
 * set the toggle without firing its event. ClickSelect turns it on and passes the row to onSelect,
 * whose listener can read workshopModEntryDetails. Deactivate clears that subscriber before the
 * base step.
 */
using System;
using Steamworks;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// A Workshop mod in the search results.
/// </summary>
public class ModBrowserWorkshopRowUI : AssetPoolItem
{
	public Toggle selectTgl;
	public TextMeshProUGUI titleLbl;

	public event Action<ModBrowserWorkshopRowUI> onSelect;

	public SteamUGCDetails_t workshopModEntryDetails { get; private set; }

	//---------------------------------------------------------------------------------------------------
	public void Init(int index, SteamUGCDetails_t details, bool isSelected)
	{
		workshopModEntryDetails = details;
		titleLbl.text = details.m_rgchTitle;
		selectTgl.SetIsOnWithoutNotify(isSelected);
	}

	//---------------------------------------------------------------------------------------------------
	public override void Deactivate()
	{
		onSelect = null;
		base.Deactivate();
	}

	//---------------------------------------------------------------------------------------------------
	public void Unselect()
	{
		selectTgl.SetIsOnWithoutNotify(false);
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickSelect()
	{
		// Set without notify, so the toggle's own change listeners are not triggered by this call.
		selectTgl.SetIsOnWithoutNotify(true);
		onSelect?.Invoke(this);
	}
}

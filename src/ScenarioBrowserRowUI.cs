/*
 * Shows a Workshop map's title and player count, and on click reports its index and Steam details
 * through onSelect. The click does not change the toggle; the owner sets it through Set, which
 * skips the toggle's change event. Deactivate clears subscribers before the base step.
 */
using System;
using Steamworks;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// A Workshop map in the search results, with its player count.
/// </summary>
public class ScenarioBrowserRowUI : AssetPoolItem
{
	public Toggle selectTgl;
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI playersLbl;

	public event Action<int, SteamUGCDetails_t> onSelect;

	/// <summary>
	/// The index given to Init, sent back on click.
	/// </summary>
	public int index { get; private set; }
	public SteamUGCDetails_t scenarioDetails { get; private set; }

	//---------------------------------------------------------------------------------------------------
	public void Init(int index, SteamUGCDetails_t details, ScenarioGameMetadata metadata)
	{
		this.index = index;
		scenarioDetails = details;
		titleLbl.text = details.m_rgchTitle;
		// Without metadata the count is left blank rather than showing 0.
		playersLbl.text = metadata != null ? metadata.playerCount.ToString() : "";
	}

	//---------------------------------------------------------------------------------------------------
	public override void Deactivate()
	{
		onSelect = null;
		base.Deactivate();
	}

	//---------------------------------------------------------------------------------------------------
	public void Set(bool isSelected)
	{
		selectTgl.SetIsOnWithoutNotify(isSelected);
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickSelect()
	{
		onSelect?.Invoke(index, scenarioDetails);
	}
}

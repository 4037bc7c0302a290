/*
 * Lists the buildings that belong to one chosen age. A selected age drives a title label and a
 * list of pooled row widgets, one for each building in the game codex whose age matches. Activate,
 * ChangeAge and the four toggle handlers all lead to RefreshAge, which sets the title and then
 * rebuilds the rows. A rebuild resets the pooled row items, empties both local lists, and then
 * takes a fresh row from the pool for each matching building.
 */
using System.Collections.Generic;

using I2.Loc;

using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class AgeOverview2PanelUI : CorePanelUI
{
	[Header ("Header")]
	public Button helpBtn;
	public Button closeBtn;

	[Header ("Advance Age")]
	public Image ageAdvanceFillImg;
	public TextMeshProUGUI ageAdvanceInfoLbl;
	public TextMeshProUGUI ageAdvanceProgressLbl;

	public TextMeshProUGUI advanceAgeButtonDescriptionLbl;
	public TextMeshProUGUI advanceAgeButtonCostLbl;
	public Button advanceAgeButton;

	[Header ("Content")]
	public TextMeshProUGUI ageTitleLbl;
	public Transform rowHolder;

	/// <summary>
	/// Starts at LEVEL_1 and keeps its value across activations, because Activate redraws whatever
	/// age was last chosen.
	/// </summary>
	Age currentAge = Age.LEVEL_1;
	/// <summary>
	/// Holds the rows drawn for the current age; it is emptied at the start of every redraw.
	/// </summary>
	List<AgeOverviewBuildingsRowUI> rows = new List<AgeOverviewBuildingsRowUI> ();
	List<BuildingInfo> matchedBuildingInfos = new List<BuildingInfo> ();
	
	public override void Activate (float customRefreshDelay = -1f)
	{
		RefreshAge ();
		// Rows are rebuilt before base activation, and a fixed 1f is passed instead of the
		// caller's customRefreshDelay.
		base.Activate (1f);
	}

	void ClearRows ()
	{
		// The pool manager resets items of the row type as a whole; this panel does not walk its
		// own rows list.
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<AgeOverviewBuildingsRowUI> ();
	}

	void DrawBuildings ()
	{
		ClearRows ();
		rows.Clear ();
		matchedBuildingInfos.Clear ();
		// The age must match exactly. If no building matches, the panel shows a title and no rows.
		matchedBuildingInfos.AddRange (Game.instance.codex.buildings.FindAll (buildingInfo => buildingInfo.age == currentAge));
		foreach (BuildingInfo buildingInfo in matchedBuildingInfos) {
			AgeOverviewBuildingsRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<AgeOverviewBuildingsRowUI> ();
			row.Init (buildingInfo);
			row.Activate (rowHolder);
			rows.Add (row);
		}
	}
	
	void ChangeAge (Age newAge)
	{
		this.currentAge = newAge;
		RefreshAge ();
	}

	void RefreshAge ()
	{
		ageTitleLbl.text = currentAge.ToName ();
		DrawBuildings ();
	}

	/// <summary>
	/// Left empty, so the base refresh cycle changes nothing here; rows change only through
	/// RefreshAge.
	/// </summary>
	protected override void CustomRefresh ()
	{
	}

	public override void Close ()
	{
		base.Close ();
	}

	/// <summary>
	/// Calls the base Close directly, which bypasses this class's Close override.
	/// </summary>
	public void CustomClose ()
	{
		base.Close ();
	}

	public void ToggleStoneAge (bool isOn)
	{
		// An off event does nothing, so only the toggle that turns on changes the age and triggers
		// a redraw.
		if (isOn) {
			ChangeAge (Age.LEVEL_1);
		}
	}

	public void ToggleMedievalAge (bool isOn)
	{
		if (isOn) {
			ChangeAge (Age.LEVEL_2);
		}
	}

	public void ToggleIndustrialAge (bool isOn)
	{
		if (isOn) {
			ChangeAge (Age.LEVEL_3);
		}
	}

	public void ToggleModernAge (bool isOn)
	{
		if (isOn) {
			ChangeAge (Age.LEVEL_4);
		}
	}
}

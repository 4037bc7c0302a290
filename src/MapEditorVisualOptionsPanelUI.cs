/*
 * Each display option has an on toggle and an off toggle, and each handler acts only when its own
 * toggle turns on, so one change in a pair triggers one action. The options are the headquarters
 * overlay stored on the user, terrain contours, water visibility and trees.
 */
using MiroRix.UI;
using UnityEngine;
using UnityEngine.Serialization;
using I2.Loc;
using UnityEngine.UI;

public class MapEditorVisualOptionsPanelUI : BaseMonoBehaviour {
	[Header("Contours")]
	public Toggle  colonyShipOverlayOnTgl;
	public Toggle  colonyShipOverlayOffTgl;

	[Header("Contours")]
	public Toggle  contoursOnTgl;
	public Toggle  contoursOffTgl;

	[Header("Water")]
	public Toggle  waterOnTgl;
	public Toggle  waterOffTgl;

	[Header("Trees")]
	public Toggle  treesOnTgl;
	public Toggle  treesOffTgl;
	
	//=====================================================
	// Init
	//=====================================================
	public void InitMapEditor() {
		RefreshToggles();
	}
	
	/// <summary>
	/// Uses SetIsOnWithoutNotify so no handler fires. The headquarters overlay follows the user
	/// setting, while contours off and water on match what MapEditorUI.UnInitGame restores.
	/// </summary>
	private void RefreshToggles() {
		bool showHQOverlay = ProjectRomeUser.me.IsMapEditorHeadquartersOverlayOn();
		colonyShipOverlayOnTgl.SetIsOnWithoutNotify(showHQOverlay);
		colonyShipOverlayOffTgl.SetIsOnWithoutNotify(!showHQOverlay);

		contoursOnTgl.SetIsOnWithoutNotify(false);
		contoursOffTgl.SetIsOnWithoutNotify(true);

		waterOnTgl.SetIsOnWithoutNotify(true);
		waterOffTgl.SetIsOnWithoutNotify(false);

		treesOnTgl.SetIsOnWithoutNotify(true);
		treesOffTgl.SetIsOnWithoutNotify(false);
	}
	
	//=====================================================
	// Listener
	//=====================================================
	public void OnColonyShipOverlayToggledOn(bool isOn) {
		// Ignoring the off event keeps the pair from saving the setting twice.
		if ( !isOn ) {
			return;
		}
		
		ProjectRomeUser.me.ChangeMapEditorHeadquartersOverlay(true);
	}

	public void OnColonyShipOverlayToggledOff(bool isOn) {
		if ( !isOn ) {
			return;
		}
		
		ProjectRomeUser.me.ChangeMapEditorHeadquartersOverlay(false);
	}

	public void OnContourToggledOn(bool isOn) {
		if ( !isOn ) {
			return;
		}

		ResourceSingleton<GlobalAssetManager>.Instance.ChangeContourMode(true);
	}

	public void OnContourToggledOff(bool isOn) {
		if ( !isOn ) {
			return;
		}

		ResourceSingleton<GlobalAssetManager>.Instance.ChangeContourMode(false);
	}

	public void OnWaterToggledOn(bool isOn) {
		if ( isOn ) {
			CameraManager.instance.ToggleWaterVisibility(true);

		}
	}

	public void OnWaterToggledOff(bool isOn) {
		if ( isOn ) {
			CameraManager.instance.ToggleWaterVisibility(false);

		}
	}

	public void OnTreesToggledOn(bool isOn) {
		if ( isOn ) {
			OnTreesToggled(true);
		}
	}

	public void OnTreesToggledOff(bool isOn) {
		if ( isOn ) {
			OnTreesToggled(false);
		}
	}
	
	/// <summary>
	/// Walks the flora children from last to first and shows or hides only those whose EntityRender
	/// is a TreeRender. Children without an EntityRender are skipped, and flora added later are not
	/// touched.
	/// </summary>
	private void OnTreesToggled(bool isOn) {
		int childCount = GameRender.instance.floorRender.floras.childCount;
		
		while ( childCount-- > 0 ) {
			EntityRender child = GameRender.instance.floorRender.floras.GetChild(childCount).GetComponent<EntityRender>();
			if ( child != null && child is TreeRender ) {
				child.gameObject.SetActive(isOn);
			}
		}
	}
}

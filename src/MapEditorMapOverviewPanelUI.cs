/*
 * Drives the map overview panel. Activate turns off the normal camera control, switches global
 * assets into map mode, fills the island counters and reopens the sub-panel for the remembered
 * category; Close undoes each of these steps. One sub-panel at a time, natural resources or water
 * contents, is held in currentSubPanelUI, and the header toggles swap it through ChangeCategory,
 * which closes the old one before opening the new one. Each frame, Update runs the camera
 * manager's map update and copies the camera zoom into the slider, except while the user is
 * dragging the slider, when the zoom handlers push the value the other way. InitGame must run
 * before Activate so the map holder has its UI camera.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapEditorMapOverviewPanelUI : DraggablePanel {
    [Header("Header")]
    public Toggle naturalResourcesTgl;

    [Header("Header")]
    public GameObject naturalResourcesTopBarGrp;
    public GameObject waterContentsTopBarGrp;

    [Header("Panels")]
    public MapOverviewPanelNaturalResourcesSubPanelUI naturalResourceSubPanelUI;
    public MapOverviewPanelWaterContentsSubPanelUI waterContentsSubPanelUI;

    [Header("Map")]
    public MapOverviewMapHolderUI mapHolderUI;
    public Slider zoomSld;
    public RectTransform indicatorHolderTfm;

    public RectTransform testTfm;

    [Header("Islands")]
    public TextMeshProUGUI currentDiscoveredIslandsLbl;
    public TextMeshProUGUI totalIslandsLbl;

    /// <summary>
    /// Starts at the enum default, Natural_Resources, so the first Activate opens the natural
    /// resources sub-panel; later activations reopen whichever category was last chosen.
    /// </summary>
    private Category currentCategory;
    private MapOverviewPanelSubPanelUI currentSubPanelUI;

    /// <summary>
    /// True only between StartZoomChangeSlider and StopZoomChangeSlider. Update does not overwrite
    /// the slider during a drag, and ChangeZoomSliderValue does not move the camera when Update
    /// itself sets the slider.
    /// </summary>
    private bool isManuallyChangingZoomSlider;

	#region InitHandling
	/// <summary>
	/// Runs once: gives the map holder its UI camera, initialises both sub-panels, then hides both
	/// so that only the one ChangeCategory opens is ever visible.
	/// </summary>
	public void InitGame() {
        mapHolderUI.InitCam();

        naturalResourceSubPanelUI.InitGame();
        waterContentsSubPanelUI.InitGame();

        naturalResourceSubPanelUI.gameObject.SetActive(false);
        waterContentsSubPanelUI.gameObject.SetActive(false);
    }

    public void Activate() {
        // Camera control stays off while the overview is up; Close and a double-click on the map
        // turn it back on.
        CameraManager.instance.SetEnabled(false);

        OnUpdateIslands();

        GlobalAssetManager.Instance.ChangeMapMode(true);

        // Reopens the category that was current when the panel was last closed.
        ChangeCategory(currentCategory);

        gameObject.SetActive(true);
    }
    #endregion

    #region Subpanels
    private void ChangeCategory(Category newCategory) {
        currentCategory = newCategory;

        // Null only before the first category change.
        if(currentSubPanelUI != null) {
            currentSubPanelUI.Close();
        }

        // Both bars are hidden first, and then the switch shows the one matching the new category.
        naturalResourcesTopBarGrp.SetActive(false);
        waterContentsTopBarGrp.SetActive(false);

        switch (newCategory) {
            case Category.Natural_Resources:
                naturalResourcesTopBarGrp.SetActive(true);
                currentSubPanelUI = naturalResourceSubPanelUI;
                break;

            case Category.Fish:
                waterContentsTopBarGrp.SetActive(true);
                currentSubPanelUI = waterContentsSubPanelUI;
                break;
        }

		currentSubPanelUI.Open();
    }

	/// <summary>
	/// Renders the map camera explicitly, then has the open sub-panel refresh; this needs a
	/// sub-panel to have been opened through Activate first.
	/// </summary>
	public void CustomRefresh() {
		CameraManager.instance.mapCam.Render();

        currentSubPanelUI.Refresh();
	}
    #endregion

    #region Islands
    private void OnUpdateIslands() {
        // Discovered count comes from the local player and total count from the floor data, e.g.
        // "3" and "12" in the two labels.
        currentDiscoveredIslandsLbl.text = Player.me.discoveredLandMasses.Count.ToString();
        totalIslandsLbl.text = Game.instance.floorData.landMasses.Count.ToString();
    }
    #endregion

    #region Updating
    /// <summary>
    /// Reverses Activate. currentCategory and currentSubPanelUI are kept, so the next Activate
    /// restores the same sub-panel.
    /// </summary>
    public override void Close() {

		CameraManager.instance.SetEnabled(true);

        if (currentSubPanelUI != null) {
            currentSubPanelUI.Close();
        }

        GlobalAssetManager.Instance.ChangeMapMode(false);

		gameObject.SetActive(false);
	}

	private void Update() {
		// Update only runs while this panel is active, so the map camera update happens only while
		// the overview is shown.
		CameraManager.instance.CustomMapCameraUpdate();

        Vector3 testPos = new Vector3(0f, 0f, 0f);
        testTfm.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, (testPos.x * indicatorHolderTfm.rect.width), 0f);
        testTfm.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, (testPos.y * indicatorHolderTfm.rect.height), 0f);

        // Camera to slider only; the reverse direction is handled in ChangeZoomSliderValue.
        if(!isManuallyChangingZoomSlider) {
            zoomSld.value = CameraManager.instance.GetZoomFactor();
        }
	}
    #endregion

    #region Header
    /// <summary>
    /// Toggle callbacks fire on both switch-on and switch-off; a switch-off is ignored, so only the
    /// newly selected toggle changes the category.
    /// </summary>
    public void ClickResourceCat(bool isOn) {
        if (!isOn)
            return;

        ChangeCategory(Category.Natural_Resources);
    }

    public void ClickFishCat(bool isOn) {
        if (!isOn)
            return;

        ChangeCategory(Category.Fish);
    }
    #endregion

    #region Zoom
    public void StartZoomChangeSlider() {
        isManuallyChangingZoomSlider = true;
    }

    public void StopZoomChangeSlider() {
        isManuallyChangingZoomSlider = false;
    }

    /// <summary>
    /// Acts only during a user drag, so slider values written by Update never feed back into
    /// SetZoomFactor.
    /// </summary>
    public void ChangeZoomSliderValue(float val) {
        if(isManuallyChangingZoomSlider) {
            CameraManager.instance.SetZoomFactor(val);
        }
    }
    #endregion

    #region Natrual Resource/ Mountain / Fish Panels
    /// <summary>
    /// Toggles the water-contents indicators when that panel is current, and the natural-resource
    /// indicators in every other case, including before any category has been opened.
    /// </summary>
    public void ClickVisHeader() {
        if (currentSubPanelUI == waterContentsSubPanelUI) {
            waterContentsSubPanelUI.OnToggleAllIndicators();
        }
        else {
            naturalResourceSubPanelUI.OnToggleAllIndicators();
        }
    }
    #endregion

    public enum Category {
        Natural_Resources,
        Fish
    }
}

/*
 * Runs the map overview screen. It shows one sub-panel per category, turns the main camera off and
 * map mode on while open, and restores both on Close. Activate reopens the remembered category
 * through ChangeCategory, which closes the previous sub-panel before opening the next. InitGame
 * must run first, so each sub-panel seeds its state and then starts hidden. Every frame, Update
 * drives the map camera, keeps testTfm over the headquarters and copies the camera zoom into the
 * slider. The slider's drag start and stop calls decide whether the slider or the camera controls
 * the zoom.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapOverviewPanelUI : CorePanelUI
{
    /// <summary>
    /// Kept across Close, so Activate reopens the last category the player chose.
    /// </summary>
    private Category currentCategory = Category.Natural_Resources;
    private MapOverviewPanelSubPanelUI currentSubPanelUI;
    private bool isManuallyChangingZoomSlider = false;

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

    [Header("Map")]
    public HelpPanelUI helpPanelUI;

    public override void InitGame()
    {
        mapHolderUI.InitCam();

        naturalResourceSubPanelUI.InitGame();
        waterContentsSubPanelUI.InitGame();

        // The sub-panels' InitGame activates their objects, so they are hidden again until a
        // category opens one.
        naturalResourceSubPanelUI.gameObject.SetActive(false);
        waterContentsSubPanelUI.gameObject.SetActive(false);
    }
    public override void Activate(float customRefreshDelay = -1f)
    {
        ChangeCategory(currentCategory);

        CameraManager.instance.SetEnabled(false);

        OnUpdateIslands();

        ResourceSingleton<GlobalAssetManager>.Instance.ChangeMapMode(true);

        helpPanelUI.gameObject.SetActive(false);
        // The first visit opens help and records the visit on the player.
        if (!ProjectRomeUser.me.hasCheckedMap)
        {
            OpenHelp();
            Player.me.RegisterSeenMap();
        }

        base.Activate(1);
    }
    private void ChangeCategory(Category newCategory)
    {
        currentCategory = newCategory;

        // The previous sub-panel is closed first, which releases its pooled rows and markers
        // before the next one draws.
        currentSubPanelUI?.Close();

        naturalResourcesTopBarGrp.SetActive(false);
        waterContentsTopBarGrp.SetActive(false);

        switch (newCategory)
        {
            case Category.Natural_Resources:
                naturalResourcesTopBarGrp.SetActive(true);

                currentSubPanelUI = naturalResourceSubPanelUI;
                break;
            case Category.Fish:
                waterContentsTopBarGrp.SetActive(true);

                currentSubPanelUI = waterContentsSubPanelUI;
                break;
            // Boat_Routes has no sub-panel of its own; it reuses the natural-resource panel and
            // shows no top bar.
            case Category.Boat_Routes:
                currentSubPanelUI = naturalResourceSubPanelUI;
                break;
            // Any other value leaves currentSubPanelUI as it was, and that panel is reopened.
            default:
                break;
        }

        currentSubPanelUI.Open();
    }

    private void OnUpdateIslands()
    {
        currentDiscoveredIslandsLbl.text = Player.me.discoveredLandMasses.Count.ToString();
        totalIslandsLbl.text = Game.instance.floorData.landMasses.Count.ToString();
    }

    protected override void CustomRefresh()
    {
        CameraManager.instance.mapCam.Render();

        currentSubPanelUI.Refresh();
    }

    public override void Close()
    {
        // Teardown runs in reverse of Activate: main camera back on, sub-panel closed, map mode
        // off, and only then the base close and the GameUI notification.
        CameraManager.instance.SetEnabled(true);

        if (currentSubPanelUI != null)
        {
            currentSubPanelUI.Close();
        }

        ResourceSingleton<GlobalAssetManager>.Instance.ChangeMapMode(false);
        base.Close();

        GameUI.instance.CloseMapOverviewPanel(false);
    }

    private void Update()
    {
        CameraManager.instance.CustomMapCameraUpdate();

        // pos.x and pos.y are used as fractions of the indicator holder's size. For example, pos.x
        // 0.25 with a width of 800 gives a 200-pixel inset from the left edge; the size argument
        // of 0 keeps the rect zero-sized.
        Vector3 pos = CameraManager.instance.GetPosForWorldObj(Player.me.headquarters.occupierData.mainBaseLayer.coord);
        testTfm.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, pos.x * indicatorHolderTfm.rect.width, 0);
        testTfm.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, pos.y * indicatorHolderTfm.rect.height, 0);

        if(!isManuallyChangingZoomSlider)
        {
            zoomSld.value = CameraManager.instance.GetZoomFactor();
        }
    }

    protected override void OpenHelp()
    {
        helpPanelUI.Init(Lexicon.HelpType.MapPanel, null);
    }

    public void ClickResourceCat(bool isOn)
    {
        // Toggle handlers receive both on and off events; only the toggle turning on switches the
        // category.
        if (!isOn)
            return;

        ChangeCategory(Category.Natural_Resources);
    }
    public void ClickFishCat(bool isOn)
    {
        if (!isOn)
            return;

        ChangeCategory(Category.Fish);
    }
    public void ClickBoatRoutesCat(bool isOn)
    {
        if (!isOn)
            return;

        ChangeCategory(Category.Boat_Routes);
    }
    public void StartZoomChangeSlider()
    {
        isManuallyChangingZoomSlider = true;
    }
    public void StopZoomChangeSlider()
    {
        isManuallyChangingZoomSlider = false;
    }
    public void ChangeZoomSliderValue(float val)
    {
        // Ignored unless a drag has started, so values that Update writes into the slider are not
        // sent back to the camera.
        if(isManuallyChangingZoomSlider)
        {
            CameraManager.instance.SetZoomFactor(val);
        }
    }

    public void ClickVisHeader()
    {
        // Boat_Routes also uses naturalResourceSubPanelUI, so in that category the header toggles
        // the natural-resource markers.
        if(currentSubPanelUI == naturalResourceSubPanelUI)
        {
            naturalResourceSubPanelUI.OnToggleAllIndicators();
        }
        else if (currentSubPanelUI == waterContentsSubPanelUI)
        {
            waterContentsSubPanelUI.OnToggleAllIndicators();
        }
    }

    public enum Category
    {
        Natural_Resources,
        Boat_Routes,
        Fish
    }
}

/*
 * Runs the map editor's main UI: one toggle per input mode, the tool panel for the current mode,
 * the scenario panels and the pooled in-world coordinate overlays. A toggle click goes through
 * OnMenuChanged to InputManager.SwitchInputMode. The mode change comes back through
 * onInputModeChanged, which shows the matching panel and ticks the matching toggle, unless
 * isToggleClicking marks the change as coming from a click. InitGame and UnInitGame bracket an
 * editor session, and Update polls hotkeys and ticks the tooltip and scenario data each frame.
 */
using System;
using System.Collections.Generic;
using MiroRix.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Serialization;
using I2.Loc;
using TMPro;

public class MapEditorUI : BaseMonoBehaviour {
	public  static MapEditorUI                            instance;
	public        RectTransform                           inWorldOverlayHolder;
	public        GameObject                              debugGrp;
	public        Text                                    debugBarBRLbl;
	public        ToggleGroup                             menuIconsTglGrp;
	/// <summary>
	/// Icons are kept in the order Awake finds them (hierarchy order); toggles[0] is the fallback
	/// in OnMenuChanged, and SetMenuIndex indexes into this order.
	/// </summary>
	private       List<Toggle>                            toggles    = new List<Toggle>();
	/// <summary>
	/// Maps each input mode to its icon for hotkey lookup; if two icons share a mode, the one found
	/// last wins.
	/// </summary>
	private       Dictionary<InputManager.InputMode, MapEditorInputModeIcon>      toggleDict = new Dictionary<InputManager.InputMode, MapEditorInputModeIcon>();
	[HideInInspector]
	public        Dictionary<FloorIntVector2, InWorldCoordOverlayUI> fixedCoordOverlayDict = new Dictionary<FloorIntVector2, InWorldCoordOverlayUI>(FloorIntVector2IDComparer.instance);
	public        bool                                    isAutoTerrain { get; private set; }

	/// <summary>
	/// True only while OnMenuChanged is asking InputManager to switch mode, so onInputModeChanged
	/// leaves the toggles alone during that time.
	/// </summary>
	private bool isToggleClicking;

	[Header("Main Panel")] 
	public TextMeshProUGUI headerLbl;

	[Header("Info Panel")] 
	public GameObject         infoPanel;
	public TextMeshProUGUI    infoLbl;

	[Header("Land Panels")]
	public MapEditorGodSelectPanelUI godSelectPanelUI;
	public MapEditorGodSculptPanelUI godSculptPanelUI;
	public MapEditorTerrainPanelUI   terrainPanelUI;
	public MapEditorFloraPanelUI     floraPanelUI;
	public MapEditorNaturalResourcesPanelUI naturalResourcesPanelUI;
    public MapEditorMountainMinesPanelUI mountainMinesPanelUI;
	[FormerlySerializedAs("fishPanelUI")] public MapEditorWaterContentPanelUI waterContentPanelUI;
	public ScenarioClearEntitiesPanel removeBrushUI;

	[Header("Scenario Panel Toggles")] public GameObject marketSettingsTgl;

	[Header("Scenario Panels")]
	public MapEditorPlayersPanelUI      playersPanelUI;
	public MapEditorInfoPanelUI         infoPanelUI;
	public MapEditorSettingsPanelUI     settingsPanelUI;
	public MapEditorMapOverviewPanelUI  mapPanelUI;
	public MapEditorMarketPanelUI       marketPanelUI;
	public MapEditorVerificationPanelUI verificationPanelUI;
	public MapEditorVictoryConditionsPanelUI victoryConditionsPanelUI;

	[Header("Visual Options")]
	public MapEditorVisualOptionsPanelUI visualOptionsPanelUI;

	[Header("Menu Buttons")]
	public Button       menuButton;

	private bool hasStarted;

	void Awake() {
		instance = this;
		// The listener ignores the toggle's bool and passes the icon, so OnMenuChanged reads isOn
		// itself; it runs for both on and off changes.
		foreach (MapEditorInputModeIcon menuIcon in menuIconsTglGrp.GetComponentsInChildren<MapEditorInputModeIcon>()) {
			menuIcon.mainTgl.onValueChanged.AddListener(a => OnMenuChanged(menuIcon));
			toggles.Add(menuIcon.mainTgl);
			toggleDict[menuIcon.inputMode] = menuIcon;
		}

		HideInputModePanels();
	}

	void OnDestroy() {
		instance = null;
	}

	void Start() {
		hasStarted = true;
		// The event is only subscribed in OnEnable, so the current dev mode is applied once here
		// to set debugGrp and the icons from the first frame.
		onDevModeToggled(ResourceSingleton<DevTools>.Instance.isOn);
	}

	private void OnEnable() {
		DevTools.onToggled += onDevModeToggled;
		InputManager.onInputModeUpdated += onInputModeChanged;
	}

	void OnDisable() {
		DevTools.onToggled -= onDevModeToggled;
		InputManager.onInputModeUpdated -= onInputModeChanged;
	}

	/// <summary>
	/// Order matters: the auto-terrain flag is read, and scenario panels are hidden with false so
	/// the current input mode is not reverted. The menus and panels are then prepared, and only
	/// after that does the scenario data load its coordinate overlays.
	/// </summary>
	public void InitGame() {
		InitAutoTerrain();

		HideScenarioPanels(false);
		
		RefreshTopMenu();
		RefreshScenarioPanelToggles();

		mapPanelUI.InitGame();

		visualOptionsPanelUI.InitMapEditor();

		Game.instance.editorCurrentScenarioGame.scenarioData.LoadCoordOverlays();
	}

	// Called when we switch out of editor mode
	public void UnInitGame() {
		ClearCoordOverlays();
		// The display options end with the editor: the next one opens at the defaults its toggles show.
		ResourceSingleton<GlobalAssetManager>.Instance.ChangeContourMode(false);
		CameraManager.instance.ToggleWaterVisibility(true);
		// A map overview still open closes: the world camera comes back on and map mode ends.
		if (mapPanelUI.gameObject.activeSelf) mapPanelUI.Close();
	}

	private void DoOpenMenu() {
		WindowManager.instance.OpenWindow<ScenarioMenuWindow>();
	}

	void onDevModeToggled(bool isOn) {
		debugGrp.SetActive(isOn);
		RefreshTopMenu();
	}

	public void RefreshScenarioPanelToggles() { }

	public void RefreshTopMenu() {
		for (int i = 0; i < toggles.Count; i++) {
			MapEditorInputModeIcon menuIcon = toggles[i].GetComponent<MapEditorInputModeIcon>();

			bool isUnlocked = true;

			menuIcon.Refresh(isUnlocked, ResourceSingleton<DevTools>.Instance.isOn);
		}
	}

	public void SetMenuIndex(int id) {
		for (int i = 0; i < toggles.Count; i++) {
			MapEditorInputModeIcon menuIcon = toggles[i].GetComponent<MapEditorInputModeIcon>();
			if (id == i) {
				menuIcon.mainTgl.isOn = true;
			}
		}
	}

	/// <summary>
	/// All tool panels are hidden first and at most one is shown again; a mode with no case below
	/// leaves every panel hidden.
	/// </summary>
	void onInputModeChanged(InputManager.InputMode mode, InputManager.InputMode prevMode) {
		HideInputModePanels();

		headerLbl.text = Lexicon.GetName(mode);
		infoLbl.text = Lexicon.GetDescription(mode);

		switch (InputManager.instance.currentInputState.inputMode) {
			case InputManager.InputMode.GOD_SELECT:
				godSelectPanelUI.Activate();
				break;
			case InputManager.InputMode.GOD_SCULPT:
				godSculptPanelUI.Activate();
				break;
			case InputManager.InputMode.GOD_PAINT_TERRAIN:
				terrainPanelUI.Activate();
				break;
			case InputManager.InputMode.GOD_PAINT_FLORA:
				floraPanelUI.Activate();
				break;
			case InputManager.InputMode.GOD_PAINT_MOUNTAIN_MINES:
                mountainMinesPanelUI.Activate();
				break;
			case InputManager.InputMode.GOD_PAINT_NATURAL_RESOURCES:
				naturalResourcesPanelUI.Activate();
				break;
			case InputManager.InputMode.GOD_PAINT_FISH:
				waterContentPanelUI.Activate();
				break;
			case InputManager.InputMode.GOD_CLEAR_ENTITIES:
				removeBrushUI.Activate();
				break;
		}

		// When the change came from a toggle click, the toggles already show the new mode and are
		// not touched.
		if (isToggleClicking) {
			return;
		}

		for (int i = 0; i < toggles.Count; i++) {
			MapEditorInputModeIcon menuIcon = toggles[i].GetComponent<MapEditorInputModeIcon>();
			if (menuIcon.inputMode == mode) {
				menuIcon.mainTgl.isOn = true;
			}
		}
	}

	/// <summary>
	/// Hotkeys turn on the mode's toggle, so the switch runs through OnMenuChanged like a click;
	/// the dictionary indexer throws KeyNotFoundException if no icon has that mode.
	/// </summary>
	public void ReceiveHotkey(HotKeyID hotKeyID) {
		switch (hotKeyID) {
			case HotKeyID.MapEditorSelectGodSculpt:
				toggleDict[InputManager.InputMode.GOD_SCULPT].mainTgl.isOn = true;
				break;
			case HotKeyID.MapEditorSelectPaintTerrain:
				toggleDict[InputManager.InputMode.GOD_PAINT_TERRAIN].mainTgl.isOn = true;
				break;
			case HotKeyID.MapEditorSelectPaintFlora:
				toggleDict[InputManager.InputMode.GOD_PAINT_FLORA].mainTgl.isOn = true;
				break;
			case HotKeyID.MapEditorSelectPaintMoutainMines:
				toggleDict[InputManager.InputMode.GOD_PAINT_MOUNTAIN_MINES].mainTgl.isOn = true;
				break;
			case HotKeyID.MapEditorSelectPaintNaturalResources:
				toggleDict[InputManager.InputMode.GOD_PAINT_NATURAL_RESOURCES].mainTgl.isOn = true;
				break;
			case HotKeyID.MapEditorSelectFish:
				toggleDict[InputManager.InputMode.GOD_PAINT_FISH].mainTgl.isOn = true;
				break;
			case HotKeyID.MapEditorSelectRemoveBrush:
				toggleDict[InputManager.InputMode.GOD_CLEAR_ENTITIES].mainTgl.isOn = true;
				break;
		}
	}

	/// <summary>
	/// A toggle turning on for the already active mode moves the selection to toggles[0] and
	/// switches nothing here. Any other toggle turning on asks InputManager for its mode, and a
	/// toggle turning off does nothing.
	/// </summary>
	void OnMenuChanged(MapEditorInputModeIcon menuIcon) {
		if ( !hasStarted ) {
			return;
		}

		if ( menuIcon.mainTgl.isOn && InputManager.instance.currentInputState.inputMode == menuIcon.inputMode ) {
			toggles[0].isOn = true;
			return;
		} else {
			// Raised around the switch so that, if InputManager reports the change during
			// SwitchInputMode, onInputModeChanged skips re-syncing the toggles.
			isToggleClicking = true;

			if (menuIcon.mainTgl.isOn) {
				InputManager.instance.SwitchInputMode(menuIcon.inputMode);
			}
			isToggleClicking = false;
		}
	}

	/// <summary>
	/// Pass true to also return InputManager to select mode before hiding; InitGame passes false to
	/// keep the current mode. The map overview panel is not hidden here.
	/// </summary>
	private void HideScenarioPanels(bool isSettingToggle = true) {
		if ( isSettingToggle ) {
			InputManager.instance.RevertToSelectMode();
		}
		
		playersPanelUI.gameObject.SetActive(false);
		infoPanelUI.gameObject.SetActive(false);
		settingsPanelUI.gameObject.SetActive(false);
		marketPanelUI.gameObject.SetActive(false);
		verificationPanelUI.gameObject.SetActive(false);
		victoryConditionsPanelUI.gameObject.SetActive(false);
	}

	private void HideInputModePanels() {
		godSelectPanelUI.gameObject.SetActive(false);
		godSculptPanelUI.gameObject.SetActive(false);
		terrainPanelUI.gameObject.SetActive(false);
		floraPanelUI.gameObject.SetActive(false);
        mountainMinesPanelUI.gameObject.SetActive(false);
		naturalResourcesPanelUI.gameObject.SetActive(false);
		waterContentPanelUI.gameObject.SetActive(false);
		removeBrushUI.gameObject.SetActive(false);
	}

	void Update() {
		if (Game.instance == null ) {
			return;
		}

		// Each hotkey whose key went down this frame is handled, so two hotkeys bound to the same
		// key both fire in one frame.
		foreach (KeyValuePair<HotKeyID, KeyCode> hotKey in ProjectRomeUser.me.hotKeys) {
			if (Input.GetKeyDown(hotKey.Value)) {
				ReceiveHotkey(hotKey.Key);
			}
		}

		debugBarBRLbl.text = (InputManager.instance.currentHighlightFloorTileLayer != null ? InputManager.instance.currentHighlightFloorTileLayer.ToString() : "-");

		Tooltip2UI.instance.CustomUpdate();
		
		Game.instance.editorCurrentScenarioGame.scenarioData.CustomUpdate();
	}

	private void InitAutoTerrain() {
		// Stored as 1 or 0 under this PlayerPrefs key; a missing key defaults to 1, so auto
		// terrain starts on.
		isAutoTerrain     = PlayerPrefs.GetInt("PP_LAST_AUTO_SAVE_ID", 1) == 1;
	}

	public void ToggleAutoTerrain(bool isOn) {
		if ( isAutoTerrain == isOn ) {
			return;
		}

		this.isAutoTerrain = isOn;
		
		PlayerPrefs.SetInt("PP_LAST_AUTO_SAVE_ID", isAutoTerrain ? 1 : 0);
	}

	/// <summary>
	/// When the scenario is not verified playable, No_Title, No_Thumbnail and Local_Mod_Activated
	/// errors do not block the test. A list of only No_Title and No_Thumbnail still opens the
	/// sandbox, while any other error type shows an alert and stops.
	/// </summary>
	public void TestScenario() {
		Game.instance.RefreshScenarioEditorMapVerification();
		if ( !Game.instance.editorCurrentScenarioGame.isVerifiedPlayable ) {
			bool hasCriticalError = false;
			
			foreach ( ScenarioGameVerificationError verificationError in Game.instance.editorCurrentScenarioGame.tempVerificationErrors ) {
				if ( verificationError.type == ScenarioGameVerificationError.Type.No_Title ||
				     verificationError.type == ScenarioGameVerificationError.Type.No_Thumbnail ||
				     verificationError.type == ScenarioGameVerificationError.Type.Local_Mod_Activated ) {
					continue;
				}

				hasCriticalError = true;
				break;
			}

			if ( hasCriticalError ) {
				WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams() {
				    message = LocalizationManager.GetTranslation("MapEditorTestVerificationFailed")
				});
				return;
			}
			
		}
		
		WindowManager.instance.OpenWindow<TestScenarioSandboxWindow>(new TestScenarioSandboxWindow.Param() {
		    scenarioFilename = "_last_tested",
		    mode             = TestScenarioSandboxWindow.Mode.MapEditor,
		});
	}

	/// <summary>
	/// Takes an overlay from the pool, binds it to the entry and parents it under
	/// inWorldOverlayHolder. It is stored by entry.coord, the key that the update, remove and
	/// refresh methods look it up by.
	/// </summary>
	public void AddCoordOverlay(PlayerFixedOverlayCoordEntry entry) {
		Debug.LogFormat("AddCoordOverlay: {0}", entry);

		InWorldCoordOverlayUI coordOverlay = ResourceSingleton<AssetPoolManager>.Instance.Get<InWorldCoordOverlayUI>();
		coordOverlay.Init(entry);
		coordOverlay.Activate(inWorldOverlayHolder);

		fixedCoordOverlayDict[entry.coord] = coordOverlay;
	}

	public void UpdateFixedCoordOverlay(PlayerFixedOverlayCoordEntry entry) {
		InWorldCoordOverlayUI coordOverlay;
		if ( fixedCoordOverlayDict.TryGetValue(entry.coord, out coordOverlay) ) {
			coordOverlay.UpdateDisplayProperties();
		}
	}

	public void RemoveCoordOverlay(FloorIntVector2 coord) {
		InWorldCoordOverlayUI coordOverlay;
		if ( fixedCoordOverlayDict.TryGetValue(coord, out coordOverlay) ) {
			ResourceSingleton<AssetPoolManager>.Instance.ResetItem(coordOverlay);
			fixedCoordOverlayDict.Remove(coord);
		}
	}

	/// <summary>
	/// Assumes that the FloorTile.renderPosition is already set.
	/// </summary>
	public void RefreshCoordOverlay(FloorIntVector2 coord) {
		InWorldCoordOverlayUI coordOverlay;
		if ( fixedCoordOverlayDict.TryGetValue(coord, out coordOverlay) ) {
			coordOverlay.RefreshPosition();
		}
	}

	public void ClearCoordOverlays() {
		// Items are returned during the loop and the dictionary is cleared afterwards, because
		// removing entries while enumerating a Dictionary throws InvalidOperationException.
		foreach (KeyValuePair<FloorIntVector2, InWorldCoordOverlayUI> keyValuePair in fixedCoordOverlayDict) {
			ResourceSingleton<AssetPoolManager>.Instance.ResetItem(keyValuePair.Value);
		}
		
		fixedCoordOverlayDict.Clear();
	}

	public void ClickMenu() {
		DoOpenMenu();
	}

	/// <summary>
	/// Each handler runs for both on and off: every call hides all scenario panels and reverts to
	/// select mode, and only an on call activates its panel. Switching from players to info
	/// therefore leaves just the info panel open.
	/// </summary>
	public void OnTogglePlayersPanel(bool isOn) {
		HideScenarioPanels(true);
		if(isOn) playersPanelUI.Activate();
	}
	public void OnToggleInfoPanel(bool isOn) {
		HideScenarioPanels(true);
		if(isOn) infoPanelUI.Activate();
	}
	public void OnToggleSettingsPanel(bool isOn) {
		HideScenarioPanels(true);
		if(isOn) settingsPanelUI.Activate();
	}
	/// <summary>
	/// Unlike the toggle handlers, this opens the map overview without hiding other panels or
	/// changing input mode.
	/// </summary>
	public void ClickMap() {
		mapPanelUI.Activate();
	}
	public void OnToggleMarketSettingsPanel(bool isOn) {
		HideScenarioPanels(true);
		if(isOn) marketPanelUI.Activate();
	}
	public void OnToggleVerificationPanel(bool isOn) {
		HideScenarioPanels(true);
		if(isOn) verificationPanelUI.Activate();
	}
	public void OnToggleVictoryConditionsPanel(bool isOn) {
		HideScenarioPanels(true);
		if(isOn) victoryConditionsPanelUI.Activate();
	}
}

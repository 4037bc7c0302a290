/*
 * Drives the map editor through panels, hotkeys, keys and mouse clicks. It checks the editor's
 * display, the input state it switches to, and what reaches the saved map and a test game. Editor
 * saves the core scenario as a user map named isles and opens it. TestPlay plays that map through
 * the sandbox window and returns the copy saved as _last_tested, so tests can check that edits
 * reached the map. ClickTile aims the mouse at a tile's world position, and State returns the
 * current input state after checking its type. The last test opens the sandbox window from the
 * main menu instead.
 */
using System.Linq;
using MiroRix.UI;
using UnityEngine;
using Xunit;

public class J52_J62_J74_MapEditorTests
{
	/// <summary>The scene with a user map of the core map opened in the editor.</summary>
	internal static MapEditorUI Editor()
	{
		TestScene.Build();
		ResourceSingleton<ScenarioManager>.Instance.SaveUserScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B), "isles");
		CoreManager.instance.EditUserScenario("isles");
		StandIn.Frame();
		return MapEditorUI.instance;
	}

	/// <summary>Test-plays the map in the editor through the sandbox window; returns the map as saved for it.</summary>
	internal static ScenarioGame TestPlay()
	{
		// Play in the sandbox window saves the map under _last_tested, which this helper reads
		// back. J59 checks that copy's title.
		MapEditorUI.instance.TestScenario();
		StandIn.Frames(2);
		Assert.IsType<TestScenarioSandboxWindow>(WindowManager.instance.currentWindow).ClickPlay();
		StandIn.Frames(3);
		return ResourceSingleton<ScenarioManager>.Instance.GetUserScenario("_last_tested");
	}

	internal static void Press(KeyCode key)
	{
		// Press and release are a frame apart, so the key is down for that frame.
		StandIn.PressKey(key);
		StandIn.Frame();
		StandIn.ReleaseKey(key);
	}

	static MapEditorInputModeIcon Icon(MapEditorUI ui, InputManager.InputMode mode)
	{
		// Single fails the test if no tool bar icon has the mode or more than one has it.
		return ui.menuIconsTglGrp.GetComponentsInChildren<MapEditorInputModeIcon>().Single(icon => icon.inputMode == mode);
	}

	static T State<T>() where T : InputBaseState
	{
		// Fails unless the current input state is exactly of type T, and returns it for further
		// checks.
		return Assert.IsType<T>(InputManager.instance.currentInputState);
	}

	/// <summary>A click on the floor tile (x, y) in the current input mode.</summary>
	static void ClickTile(int x, int y)
	{
		// Tile (x, y) is aimed at world position (x, y, 0). J62 expects an overlay on tile (5, 5)
		// at that same position.
		StandIn.mousePosition = CameraManager.instance.cam.WorldToScreenPoint(new Vector3(x, y, 0f));
		StandIn.ClickMouseButton(0);
		StandIn.Frame();
	}

	[Fact]
	public void J52_ToolBar_SwitchesInputModeHeaderAndInfo()
	{
		MapEditorUI ui = Editor();
		// The editor opens in its own select tool, with the select icon on and its panel shown.
		State<InputGodSelectState>();
		Assert.True(Icon(ui, InputManager.InputMode.GOD_SELECT).mainTgl.isOn);
		Assert.True(ui.godSelectPanelUI.gameObject.activeSelf);
		Assert.Equal(("Select", "Pick something on the map to change it."), (ui.headerLbl.text, ui.infoLbl.text));

		// Turning a tool bar toggle on switches the input state, header and panel, and the other
		// toggles turn off.
		Icon(ui, InputManager.InputMode.GOD_SCULPT).mainTgl.isOn = true;
		State<InputGodSculptState>();
		Assert.Equal("Sculpt", ui.headerLbl.text);
		Assert.True(ui.godSculptPanelUI.gameObject.activeSelf);
		Assert.False(ui.godSelectPanelUI.gameObject.activeSelf);
		Assert.False(Icon(ui, InputManager.InputMode.GOD_SELECT).mainTgl.isOn);

		// Number keys pick tools too: 4 picks the fish painter and 7 the remove brush.
		Press(KeyCode.Alpha4);
		State<InputGodPaintWaterContentState>();
		Assert.Equal(("Fish", "Place fishing spots."), (ui.headerLbl.text, ui.infoLbl.text));
		Assert.True(ui.waterContentPanelUI.gameObject.activeSelf);
		Assert.True(Icon(ui, InputManager.InputMode.GOD_PAINT_FISH).mainTgl.isOn);
		Press(KeyCode.Alpha7);
		Assert.True(ui.removeBrushUI.gameObject.activeSelf);
		Assert.Equal("Remove", ui.headerLbl.text);
		// Esc goes back to the editor's own select tool, and the tool bar follows.
		Press(KeyCode.Escape);
		State<InputGodSelectState>();
		Assert.Equal("Select", ui.headerLbl.text);
		Assert.True(Icon(ui, InputManager.InputMode.GOD_SELECT).mainTgl.isOn);

		Assert.False(ui.debugGrp.activeSelf);
		// The debug bar appears only while dev tools are on and reads the tile under the mouse,
		// here (4, 1). Dev tools are turned off again at the end.
		ResourceSingleton<DevTools>.Instance.Toggle(true);
		Assert.True(ui.debugGrp.activeSelf);
		StandIn.mousePosition = CameraManager.instance.cam.WorldToScreenPoint(new Vector3(4f, 1f, 0f));
		StandIn.Frame();
		Assert.Equal("(4, 1) 0 LAND", ui.debugBarBRLbl.text);
		ResourceSingleton<DevTools>.Instance.Toggle(false);
	}

	[Fact]
	public void J53_Select_FloraNameAndScale()
	{
		MapEditorUI ui = Editor();
		MapEditorGodSelectPanelUI panel = ui.godSelectPanelUI;
		Assert.Equal("Nothing selected", panel.selectedLbl.text);
		Assert.False(panel.scaleGrp.activeSelf);

		// Tile (4, 1) holds a tree in this map. Selecting it shows a scale slider from 0.8 to 1.2.
		ClickTile(4, 1);
		var tree = Assert.IsType<Tree>(State<InputGodSelectState>().selectedEntity);
		Assert.Equal("Tree", panel.selectedLbl.text);
		Assert.True(panel.scaleGrp.activeSelf);
		Assert.Equal((0.8f, 1.2f), (panel.scaleSld.minValue, panel.scaleSld.maxValue));
		// Both the slider value and its handler are set, as a drag would do; the label shows one
		// decimal.
		panel.scaleSld.value = 1.1f;
		panel.OnScaleChanged(1.1f);
		Assert.Equal(1.1f, tree.scale);
		Assert.Equal("1.1", panel.scaleLbl.text);
		// Text that is not a number leaves the scale at 1.1.
		panel.OnEndEditScale("big");
		Assert.Equal(1.1f, tree.scale);

		// Tile (5, 5) is expected to hold a player start and (0, 0) nothing. Clicking (0, 0)
		// clears the selection and hides the scale group.
		ClickTile(5, 5);
		Assert.Equal("Player Start", panel.selectedLbl.text);
		ClickTile(0, 0);
		Assert.Equal("Nothing selected", panel.selectedLbl.text);
		Assert.False(panel.scaleGrp.activeSelf);
	}

	[Fact]
	public void J54_Sculpt_BrushFlowAndAutoTerrainKept()
	{
		MapEditorUI ui = Editor();
		ui.ReceiveHotkey(HotKeyID.MapEditorSelectGodSculpt);
		MapEditorGodSculptPanelUI panel = ui.godSculptPanelUI;
		var state = State<InputGodSculptState>();
		Assert.Equal(("20", "10"), (panel.brushSizeIpt.text, panel.flowAmountIpt.text));
		Assert.True(panel.autoTerrainOnTgl.isOn);

		// Panel values are ten times the state's: 55 gives a brush of 5.5 tiles and 30 a flow of
		// 3. The defaults show as 20 and 10.
		panel.OnBrushSizeChanged(55f);
		panel.OnEndFlowAmountSize("30");
		Assert.Equal((5.5f, 3f), (state.currentBrushSize, state.currentFlowAmount));
		Assert.Equal(("55", "30"), (panel.brushSizeIpt.text, panel.flowAmountIpt.text));

		// A click raises the land within 5.5 tiles by 3; a brush of 1 takes five tiles; water, nothing.
		FloorData floor = Game.instance.floorData;
		// Only tiles with a land layer are kept, so water tiles are left out of every count below.
		var land = floor.tiles.Select(tile => floor.GetLandLayer(tile.coord)).Where(layer => layer != null).ToList();
		ClickTile(4, 4);
		// A tile is raised by 3 when its squared distance from (4, 4) is at most 5.5 squared,
		// 30.25. For example, (7, 8) gives 9 + 16 = 25 and is raised; (8, 8) gives 32 and is not.
		Assert.All(land, layer => Assert.Equal((layer.coord.x - 4) * (layer.coord.x - 4) + (layer.coord.y - 4) * (layer.coord.y - 4) <= 30.25f ? 3 : 0, layer.heights[0]));
		Assert.Contains(land, layer => layer.heights[0] == 0);
		// A brush of 1 reaches (4, 4) and its four neighbours at distance 1, so five tiles now
		// read 3 + 3 = 6. The click on water at (0, 0) changes nothing, and every other land tile
		// stays at 3 or below.
		panel.OnBrushSizeChanged(10f);
		ClickTile(4, 4);
		ClickTile(0, 0);
		Assert.Equal(5, land.Count(layer => layer.heights[3] == 6));
		Assert.Equal(land.Count - 5, land.Count(layer => layer.heights[3] <= 3));
		// The sculpted land is the map's own: the test game starts from it.
		TestPlay();
		Assert.All(Game.instance.floorData.GetLandLayer(new FloorIntVector2(4, 4)).heights.Take(8), height => Assert.Equal(6, height));

		// The auto terrain choice outlives the editor: reopened, it is still off and its off
		// toggle is on.
		panel.OnToggleAutoTerrainOff(true);
		Assert.False(ui.isAutoTerrain);
		ui = Editor();
		ui.ReceiveHotkey(HotKeyID.MapEditorSelectGodSculpt);
		Assert.False(ui.isAutoTerrain);
		Assert.True(ui.godSculptPanelUI.autoTerrainOffTgl.isOn);
		ui.godSculptPanelUI.OnToggleAutoTerrainOn(true);
		Assert.True(ui.isAutoTerrain);
	}

	static T[] Shown<T>(Transform holder) where T : Component
	{
		// Only direct children of the holder are kept, since GetComponentsInChildren also returns
		// nested components.
		return holder.GetComponentsInChildren<T>().Where(c => c.transform.parent == holder).ToArray();
	}

	[Fact]
	public void J55_FloraPalettes_PickKindColourScaleAndLimit()
	{
		MapEditorUI ui = Editor();
		ui.ReceiveHotkey(HotKeyID.MapEditorSelectPaintFlora);
		MapEditorFloraPanelUI panel = ui.floraPanelUI;
		var state = State<InputGodPaintFloraState>();
		// No flora kind is picked yet, so the scale range reads 1.0 to 1.0. The palettes hold one
		// tree, one rock, and the colony ship and flower as decoratives.
		Assert.Equal(("1.0", "1.0"), (panel.minScaleLbl.text, panel.maxScaleLbl.text));
		Assert.Equal("Crashed Colony Ship", Shown<MapEditorFloraPaletteItemUI>(panel.decorativeItemHolder)[0].nameLbl.text);
		Assert.Equal(new[] { FloraID.Tree }, Shown<MapEditorFloraPaletteItemUI>(panel.treeItemHolder).Select(item => item.floraTypeId));
		var rock = Shown<MapEditorFloraPaletteItemUI>(panel.rockItemHolder).Single();
		Assert.Equal(FloraID.Boulder, rock.floraTypeId);
		Assert.Equal(new[] { FloraID.Crashed_Colony_Ship, FloraID.Flower }, Shown<MapEditorFloraPaletteItemUI>(panel.decorativeItemHolder).Select(item => item.floraTypeId));

		// Picking a kind sets the painter's type and loads that kind's scale range and colour
		// ranges, green and snow for the tree.
		Shown<MapEditorFloraPaletteItemUI>(panel.treeItemHolder)[0].OnToggle(true);
		Assert.Equal(FloraID.Tree, state.currentFloraTypeId);
		Assert.Equal((0.8f, 1.2f), (panel.minScaleSld.minValue, panel.maxScaleSld.maxValue));
		var colours = Shown<MapEditorColourRangePaletteItemUI>(panel.envItemHolder);
		Assert.Equal(new[] { ColourRangeID.GREEN, ColourRangeID.SNOW }, colours.Select(item => item.colourRange.id));
		colours[1].OnToggle(true);
		Assert.Equal(ColourRangeID.SNOW, state.currentColourRange1.id);
		panel.minScaleSld.value = 0.9f;
		panel.OnMinSliderChanged(0.9f);
		panel.maxScaleSld.value = 1.1f;
		panel.OnMaxSliderChanged(1.1f);
		Assert.Equal((0.9f, 1.1f), (state.minScale, state.maxScale));
		Assert.Equal(("0.9", "1.1"), (panel.minScaleLbl.text, panel.maxScaleLbl.text));
		// Picking the boulder swaps the colour palette to grey and snow. The boulder painted below
		// is expected in grey (0.3, 0.3, 0.3).
		rock.OnToggle(true);
		Assert.Equal(new[] { ColourRangeID.GREY, ColourRangeID.SNOW }, Shown<MapEditorColourRangePaletteItemUI>(panel.envItemHolder).Select(item => item.colourRange.id));

		// The count starts at 7. The boulder makes 8 and the flower 9, and the loop adds 9990 for
		// 9999. The click at (2, 1) then reaches the 10000 limit, shows the blocked group and
		// stops the click at (6, 1).
		Assert.Equal(("7", "10000"), (panel.limitCurrentValueLbl.text, panel.limitTotalValueLbl.text));
		ClickTile(3, 1);
		var boulder = Assert.IsType<Flora>(Game.instance.floorData.GetFloorTile(new FloorIntVector2(3, 1)).layers[0].occupier);
		Assert.Equal((FloraID.Boulder, new Color(0.3f, 0.3f, 0.3f)), (boulder.typeId, boulder.colour));
		Assert.Equal("8", panel.limitCurrentValueLbl.text);
		Assert.False(panel.limitBlockedGrp.activeSelf);
		Shown<MapEditorFloraPaletteItemUI>(panel.decorativeItemHolder)[1].OnToggle(true);
		ClickTile(7, 1);
		for (int i = 9; i < 9999; i++)
		{
			Game.instance.AddEntity(new Flora());
		}
		ClickTile(2, 1);
		Assert.Equal("10000", panel.limitCurrentValueLbl.text);
		Assert.True(panel.limitBlockedGrp.activeSelf);
		ClickTile(6, 1);
		Assert.Null(Game.instance.floorData.GetFloorTile(new FloorIntVector2(6, 1)).layers[0].occupier);

		// The painted boulder and flowers are in the saved map and in the test game.
		Assert.Equal("~~*BTT.*~~~~", TestPlay().terrainData.rows[1]);
		Assert.Equal(FloraID.Flower, Assert.IsType<Flora>(Game.instance.floorData.GetFloorTile(new FloorIntVector2(7, 1)).layers[0].occupier).typeId);
		var tested = Assert.IsType<Flora>(Game.instance.floorData.GetFloorTile(new FloorIntVector2(3, 1)).layers[0].occupier);
		Assert.Equal((FloraID.Boulder, boulder.scale, boulder.colour), (tested.typeId, tested.scale, tested.colour));
	}

	[Fact]
	public void J56_FishPalette_NoExpansionFishPickAndClearAll()
	{
		MapEditorUI ui = Editor();
		ui.ReceiveHotkey(HotKeyID.MapEditorSelectFish);
		MapEditorWaterContentPanelUI panel = ui.waterContentPanelUI;
		// Without the expansion only rock fish is offered, and it is already on.
		var row = Shown<MapEditorWaterContentPaletteItemUI>(panel.mainRowHolder).Single();
		Assert.Equal((WaterContentID.ROCK_FISH, "Rock Fish", true), (row.waterContentTypeId, row.nameLbl.text, row.mainTgl.isOn));
		row.OnToggle(true);
		Assert.Equal(WaterContentID.ROCK_FISH, State<InputGodPaintWaterContentState>().currentWaterContentTypeId);

		// Fish painted on two water tiles, not on land, are in the saved map and the test game.
		int count = Game.instance.GetFishCount();
		// Tiles (0, 0) and (1, 0) are water and (2, 1) is land, so only two fish are added.
		ClickTile(0, 0);
		ClickTile(1, 0);
		ClickTile(2, 1);
		Assert.Equal(count + 2, Game.instance.GetFishCount());
		Assert.StartsWith("33~", TestPlay().terrainData.rows[0]);
		Assert.IsType<WaterContent>(Game.instance.floorData.GetFloorTile(new FloorIntVector2(1, 0)).layers[0].environmentOccupiers.Single());

		// Back in the editor, clear all removes every fish, and the next saved map has no digit in
		// any terrain row.
		CoreManager.instance.ReturnFromTestScenario();
		StandIn.Frame();
		MapEditorUI.instance.ReceiveHotkey(HotKeyID.MapEditorSelectFish);
		MapEditorUI.instance.waterContentPanelUI.ClickClearAllFish();
		Assert.Equal(0, Game.instance.GetFishCount());
		Assert.DoesNotContain(string.Concat(TestPlay().terrainData.rows), char.IsDigit);
	}

	[Fact]
	public void J56_FishPalette_ExpansionFishNeedOwnershipAndTheMapsSetting()
	{
		MapEditorUI ui = Editor();
		// Ownership is set through Steamworks and reset in finally, so it is undone even when an
		// assert fails.
		var dlc1 = new Steamworks.AppId_t(ResourceSingleton<ProjectRomeSettings>.Instance.dlc1AppId);
		Steamworks.SteamApps.SetDlcOwned(dlc1, true);
		try
		{
			ui.ReceiveHotkey(HotKeyID.MapEditorSelectFish);
			Assert.Single(Shown<MapEditorWaterContentPaletteItemUI>(ui.waterContentPanelUI.mainRowHolder));
			// Ownership alone leaves one row. Adding the map's own expansion flag, with Activate
			// to redraw, gives four rows.
			Game.instance.editorCurrentScenarioGame.scenarioData.isDLC1Enabled = true;
			ui.waterContentPanelUI.Activate();
			Assert.Equal(4, Shown<MapEditorWaterContentPaletteItemUI>(ui.waterContentPanelUI.mainRowHolder).Length);
		}
		finally
		{
			Steamworks.SteamApps.SetDlcOwned(dlc1, false);
		}
	}

	[Fact]
	public void J57_ClearAllIce()
	{
		Editor();
		// The panel is created bare on a new GameObject; clearing works on the game's ice list.
		var panel = new GameObject("MapEditorIcePanelUI").AddComponent<MapEditorIcePanelUI>();
		Game.instance.GetAllIces().Add(new Ice());
		panel.ClickClearAllIce();
		Assert.Empty(Game.instance.GetAllIces());
	}

	[Fact]
	public void J58_Verify_ErrorsWithGoToOrPassed()
	{
		MapEditorUI ui = Editor();
		ScenarioGame map = Game.instance.editorCurrentScenarioGame;
		// Two errors are set up: an empty title, and the second player starting at (0, 2), which
		// is not land.
		map.title = "";
		map.scenarioData.players[1].startCoord = new FloorIntVector2(0, 2);
		MapEditorVerificationPanelUI panel = ui.verificationPanelUI;
		ui.OnToggleVerificationPanel(true);
		Assert.True(panel.unverifiedGrp.activeSelf);

		panel.ClickVerify();
		Assert.True(panel.errorsGrp.activeSelf);
		Assert.Equal("2 errors", panel.errorsLbl.text);
		var rows = Shown<MapEditorVerificationPanelRowUI>(panel.rowHolder);
		Assert.Equal(new[] { "The map has no title", "A player starts off land" }, rows.Select(row => row.titleLbl.text));
		// Go to moves the camera to x 0, y 2, the bad start.
		rows[1].ClickGoTo();
		Assert.Equal((0f, 2f), (CameraManager.instance.cam.transform.position.x, CameraManager.instance.cam.transform.position.y));

		map.title = "Isles";
		panel.ClickVerify();
		// With one error left, the label uses the singular. A start on land at (8, 4) passes,
		// which hides the error label and clears the rows.
		Assert.Equal("1 error", panel.errorsLbl.text);
		map.scenarioData.players[1].startCoord = new FloorIntVector2(8, 4);
		panel.ClickVerify();
		Assert.True(panel.passedGrp.activeSelf);
		Assert.False(panel.errorsGrp.activeSelf);
		Assert.False(panel.errorsLbl.gameObject.activeInHierarchy);
		Assert.Empty(Shown<MapEditorVerificationPanelRowUI>(panel.rowHolder));
	}

	[Fact]
	public void J59_TestPlay_AlertOrSandboxWindowThenGame()
	{
		MapEditorUI ui = Editor();
		ScenarioGame map = Game.instance.editorCurrentScenarioGame;
		var players = map.scenarioData.players.ToList();
		// With no players, testing is refused with an alert and no sandbox window opens.
		map.scenarioData.players.Clear();
		ui.TestScenario();
		StandIn.Frame();
		Assert.Equal("Fix the map's errors before testing it.", Object.FindObjectOfType<AlertWindow>().messageLbl.text);
		Assert.Null(Object.FindObjectOfType<TestScenarioSandboxWindow>());

		map.scenarioData.players.AddRange(players);
		// An empty title alone does not stop the test. The copy saved under _last_tested keeps it,
		// and so does the editor map after returning.
		map.title = "";
		ui.TestScenario();
		StandIn.Frames(2);
		var window = Assert.IsType<TestScenarioSandboxWindow>(WindowManager.instance.currentWindow);
		Assert.True(window.aiGrp.activeSelf);
		window.ClickMarketOn(true);
		window.ClickPlay();
		StandIn.Frames(3);
		Assert.Equal("", ResourceSingleton<ScenarioManager>.Instance.GetUserScenario("_last_tested").title);
		Assert.True(CoreManager.instance.IsInGame());
		Assert.True(Game.instance.isScenarioTest && Game.instance.isMarketEnabled);
		Assert.False(ui.gameObject.activeSelf);

		// A test game's info panel shows the return-to-editor group instead of the sandbox group.
		InfoPanelUI info = GameUI.instance.infoPanelUI;
		info.Activate();
		Assert.True(info.mapEditorTestGrp.activeSelf);
		Assert.False(info.sandboxGrp.activeSelf);
		info.ClickReturnToMapEditor();
		Assert.True(CoreManager.instance.IsInScenarioEditor() && ui.gameObject.activeSelf);
		Assert.Equal("", Game.instance.editorCurrentScenarioGame.title);
	}

	[Fact]
	public void J60_MenuSettingsPanelsAndVictoryConditions()
	{
		MapEditorUI ui = Editor();
		ui.ClickMenu();
		Assert.IsType<ScenarioMenuWindow>(WindowManager.instance.currentWindow);

		// The six panels and their toggle handlers are paired by index. Each toggle is expected to
		// show its own panel and hide the other five.
		var panels = new Component[] { ui.playersPanelUI, ui.infoPanelUI, ui.settingsPanelUI, ui.marketPanelUI, ui.verificationPanelUI, ui.victoryConditionsPanelUI };
		var toggles = new System.Action<bool>[] { ui.OnTogglePlayersPanel, ui.OnToggleInfoPanel, ui.OnToggleSettingsPanel, ui.OnToggleMarketSettingsPanel, ui.OnToggleVerificationPanel, ui.OnToggleVictoryConditionsPanel };
		for (int i = 0; i < panels.Length; i++)
		{
			toggles[i](true);
			Assert.Equal(panels.Select((panel, j) => j == i), panels.Select(panel => panel.gameObject.activeSelf));
		}

		MapEditorVictoryConditionsPanelUI victory = ui.victoryConditionsPanelUI;
		Assert.Single(Shown<MapEditorVictoryConditionsPanelRowUI>(victory.rowHolder));
		// The map starts with one condition. Two more reach the limit of three, which swaps the
		// add group for the limit group.
		for (int i = 0; i < 2; i++)
		{
			victory.ClickAddCondition();
			StandIn.Frame();
			Assert.IsType<SelectVictoryConditionTypeWindow>(WindowManager.instance.currentWindow).ClickConfirm(ScenarioVictoryID.Fulfil_Supply_Task);
		}
		var conditions = Game.instance.editorCurrentScenarioGame.scenarioData.GetVictoryConditions(ScenarioDifficulty.NORMAL);
		// Confirming Fulfil_Supply_Task adds a market contracts condition that asks for 100 gold.
		var market = Assert.IsType<ScenarioVictoryFulfilMarketContractsInfo>(conditions[1]);
		Assert.Equal((ItemID.GOLD, 100), (market.itemStacks.Single().itemTypeId, market.itemStacks.Single().quantity));
		var rows = Shown<MapEditorVictoryConditionsPanelRowUI>(victory.rowHolder);
		Assert.Equal(3, rows.Length);
		Assert.True(victory.limitReachedGrp.activeSelf);
		Assert.False(victory.addNewGrp.activeSelf);

		// Removing the first row moves the rest up, so the market condition becomes index 0 and
		// adding is offered again.
		rows[0].ClickRemove();
		Assert.Equal(2, conditions.Count);
		Assert.IsType<ScenarioVictoryFulfilMarketContractsInfo>(conditions[0]);
		Assert.Equal(2, Shown<MapEditorVictoryConditionsPanelRowUI>(victory.rowHolder).Length);
		Assert.True(victory.addNewGrp.activeSelf);
		victory.ClickClose();
		Assert.False(victory.gameObject.activeSelf);
	}

	[Fact]
	public void J61_DisplayOptions_HeadquartersContoursWaterTrees()
	{
		MapEditorVisualOptionsPanelUI panel = Editor().visualOptionsPanelUI;
		Assert.True(panel.colonyShipOverlayOnTgl.isOn && panel.waterOnTgl.isOn && panel.treesOnTgl.isOn && panel.contoursOffTgl.isOn);
		panel.OnColonyShipOverlayToggledOff(true);
		panel.OnContourToggledOn(true);
		panel.OnWaterToggledOff(true);
		Assert.True(GlobalAssetManager.Instance.isContourMode);
		Assert.False(CameraManager.instance.isWaterVisible);
		// A tree render and a plain entity render are placed under the flora holder. The trees
		// toggle hides only the TreeRender.
		Transform floras = GameRender.instance.floorRender.floras;
		var tree = new GameObject("Tree").AddComponent<TreeRender>();
		var other = new GameObject("Rock").AddComponent<EntityRender>();
		tree.transform.SetParent(floras);
		other.transform.SetParent(floras);
		panel.OnTreesToggledOff(true);
		Assert.False(tree.gameObject.activeSelf);
		Assert.True(other.gameObject.activeSelf);
		panel.OnTreesToggledOn(true);
		Assert.True(tree.gameObject.activeSelf);
		// Left for a test game, the editor's contours and hidden water end with it.
		TestPlay();
		Assert.False(GlobalAssetManager.Instance.isContourMode);
		Assert.True(CameraManager.instance.isWaterVisible);

		// The headquarters overlay choice is kept: it is off on reopening, and turning it on is
		// saved in the user profile, as the reload shows.
		panel = Editor().visualOptionsPanelUI;
		Assert.True(panel.colonyShipOverlayOffTgl.isOn);
		Assert.False(panel.colonyShipOverlayOnTgl.isOn);
		panel.OnColonyShipOverlayToggledOn(true);
		ProjectRomeUser.Load();
		Assert.True(ProjectRomeUser.me.IsMapEditorHeadquartersOverlayOn());
	}

	[Fact]
	public void J62_CoordOverlays_AddUpdateRefreshRemove()
	{
		MapEditorUI ui = Editor();
		var coord = new FloorIntVector2(5, 5);
		var entry = new PlayerFixedOverlayCoordEntry { coord = coord, colour = new Color(1f, 0f, 0f) };
		// The marker takes the tile's position and the entry's colour. Updating recolours the same
		// marker, and RefreshCoordOverlay moves it to the tile's current render position.
		ui.AddCoordOverlay(entry);
		var marker = Shown<InWorldCoordOverlayUI>(ui.inWorldOverlayHolder).Single();
		Assert.Equal((new Vector3(5f, 5f, 0f), new Color(1f, 0f, 0f)), (marker.transform.position, marker.iconImg.color));

		entry.colour = new Color(0f, 0f, 1f);
		ui.UpdateFixedCoordOverlay(entry);
		Assert.Equal(new Color(0f, 0f, 1f), marker.iconImg.color);
		Game.instance.floorData.GetFloorTile(coord).renderPosition = new Vector3(5f, 5f, 2f);
		ui.RefreshCoordOverlay(coord);
		Assert.Equal(new Vector3(5f, 5f, 2f), marker.transform.position);

		// Removing clears both the marker and its dictionary entry.
		ui.RemoveCoordOverlay(coord);
		Assert.Empty(Shown<InWorldCoordOverlayUI>(ui.inWorldOverlayHolder));
		Assert.Empty(ui.fixedCoordOverlayDict);
	}

	static TestScenarioSandboxWindow OpenSandbox(string filename)
	{
		// The window is opened in main menu mode on a saved user map, named by filename.
		WindowManager.instance.OpenWindow<TestScenarioSandboxWindow>(new TestScenarioSandboxWindow.Param { mode = TestScenarioSandboxWindow.Mode.MainMenu, scenarioFilename = filename });
		StandIn.Frames(2);
		return Assert.IsType<TestScenarioSandboxWindow>(WindowManager.instance.currentWindow);
	}

	[Fact]
	public void J74_SandboxFromMainMenu_AiTerritoryFogMarketThenPlay()
	{
		TestScene.Build();
		ScenarioManager scenarios = ResourceSingleton<ScenarioManager>.Instance;
		ScenarioGame map = scenarios.GetCoreScenario(ScenarioID.SCENARIO_B);
		scenarios.SaveUserScenario(map, "isles");
		// The solo copy drops the second player, so its window shows no AI options.
		map.scenarioData.players.RemoveAt(1);
		scenarios.SaveUserScenario(map, "solo");
		Assert.False(OpenSandbox("solo").aiGrp.activeSelf);

		TestScenarioSandboxWindow window = OpenSandbox("isles");
		Assert.True(window.aiGrp.activeSelf);
		window.ClickAIHard(true);
		// With territory off, fog of war is turned off and its on toggle is locked.
		window.ClickFogOfWarOn(true);
		window.ClickTerritoryOff(true);
		Assert.True(window.fogOfWarOffTgl.isOn);
		Assert.False(window.fogOfWarOnTgl.interactable);
		// Market off locks both space port toggles, and turning the market back on frees them.
		window.ClickMarketOff(true);
		Assert.False(window.unlimitedSpacePortsOnTgl.interactable || window.unlimitedSpacePortsOffTgl.interactable);
		window.ClickMarketOn(true);
		Assert.True(window.unlimitedSpacePortsOnTgl.interactable);
		// Unlimited space ports turns on research of all tech.
		window.ClickUnlimitedSpacePortsOn(true);
		Assert.True(window.techResearchAllTgl.isOn);

		window.ClickPlay();
		StandIn.Frames(3);
		Game game = Game.instance;
		Assert.True(CoreManager.instance.IsInGame());
		// The HARD AI and both players reach the game, each window option becomes a game flag, and
		// the player has all tech researched.
		Assert.Equal((ScenarioDifficulty.HARD, 2), (game.scenarioData.difficulty, game.playerManager.players.Count));
		Assert.True(game.isSandbox && game.isMarketEnabled && game.isSpacePortsUnlimited);
		Assert.False(game.isScenarioTest || game.isFogOfWar || game.isTerritoryEnabled);
		Assert.True(Player.me.HasResearchedAllTech());
		// A sandbox game, not an editor test: the sandbox header with its Edit Sandbox button.
		GameUI.instance.infoPanelUI.Activate();
		Assert.True(GameUI.instance.infoPanelUI.sandboxGrp.activeSelf);
		Assert.False(GameUI.instance.infoPanelUI.mapEditorTestGrp.activeSelf);

		// Opened again, it knows its map: two players against the AI chosen before, so the territory
		// is on and stays on.
		window = OpenSandbox("isles");
		Assert.True(window.territoryOnTgl.isOn);
		Assert.False(window.territoryOffTgl.interactable);
		// Only the AI level changes, to NORMAL; the locked territory stays on.
		window.ClickAINormal(true);
		window.ClickPlay();
		StandIn.Frames(3);
		Assert.Equal(ScenarioDifficulty.NORMAL, Game.instance.scenarioData.difficulty);
		Assert.True(Game.instance.isTerritoryEnabled);
	}
}

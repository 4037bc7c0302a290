/*
 * Exercises the map overview panel in a played game and in the map editor. Each test starts a
 * scene and opens the panel with Activate, drives it through its public click, slider and pointer
 * methods, and then reads back labels, active flags and camera positions. Shown counts only the
 * rows or markers placed directly under a holder, and Put sets an entity's layer before adding it
 * to the game. The island, deposit and fish counts depend on the test scene's fixed map. Where
 * game state changes, the tests close the panel first and read the new counts after the next
 * Activate.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J63_J68_MapOverviewTests
{
	/// <summary>
	/// GetComponentsInChildren also returns the holder's own component and deeper descendants; the
	/// parent check drops both, so the counts match what sits directly in the holder.
	/// </summary>
	static T[] Shown<T>(Transform holder) where T : Component
	{
		return holder.GetComponentsInChildren<T>().Where(c => c.transform.parent == holder).ToArray();
	}

	/// <summary>
	/// Put gives the entity layer 0 of the tile at (x, y) before AddEntity sees it. It does not set
	/// that layer's occupier, so the coal mine test sets it itself.
	/// </summary>
	static T Put<T>(T entity, int x, int y) where T : Entity
	{
		entity.occupierData.mainBaseLayer = Game.instance.floorData.GetFloorTile(new FloorIntVector2(x, y)).layers[0];
		Game.instance.AddEntity(entity);
		return entity;
	}

	/// <summary>The screen point over the minimap at (x, y), 0 to 1 across its 100 by 100 rect.</summary>
	static Vector3 OverMap(float x, float y)
	{
		// Values from 0 to 1 become world units centred on the origin, so (0.25, 0.5) becomes
		// (-25, 0). The main UI camera then turns that into a screen point for the mouse.
		return UIManager.instance.mainCamera.WorldToScreenPoint(new Vector3((x - 0.5f) * 100f, (y - 0.5f) * 100f, 0f));
	}

	[Fact]
	public void J63_Overview_IslandsHeadquartersZoomAndFirstHelp()
	{
		TestScene.PlayGame();
		// With hasCheckedMap false, this opening counts as the first, which shows the help panel
		// and sets the flag.
		ProjectRomeUser.me.hasCheckedMap = false;
		var panel = GameUI.instance.mapOverviewPanelUI;
		panel.Activate();
		StandIn.Frame();

		// One of the map's two islands is discovered at the start.
		Assert.Equal(("1", "2"), (panel.currentDiscoveredIslandsLbl.text, panel.totalIslandsLbl.text));
		Assert.True(panel.helpPanelUI.gameObject.activeSelf);
		Assert.Equal("Map", panel.helpPanelUI.titleLbl.text);
		Assert.True(ProjectRomeUser.me.hasCheckedMap);
		// Map mode switches the world camera off; Close turns it back on below.
		Assert.False(CameraManager.instance.cam.enabled);
		Assert.True(GlobalAssetManager.Instance.isMapMode);
		Assert.True(panel.naturalResourceSubPanelUI.gameObject.activeSelf && panel.naturalResourcesTopBarGrp.activeSelf);
		// The headquarters at (5, 5) on the 12 by 8 floor, seen whole: 135 pixels a tile about (6, 4).
		Assert.Equal(42.97f, panel.testTfm.anchoredPosition.x, 2);
		Assert.Equal(62.5f, panel.testTfm.anchoredPosition.y, 2);

		// A slider change made outside StartZoomChangeSlider and StopZoomChangeSlider leaves the
		// zoom factor at 0. Only the bracketed change to 0.5 takes effect.
		panel.ChangeZoomSliderValue(1f);
		Assert.Equal(0f, CameraManager.instance.GetZoomFactor());
		panel.StartZoomChangeSlider();
		panel.ChangeZoomSliderValue(0.5f);
		panel.StopZoomChangeSlider();
		StandIn.Frame();
		Assert.Equal(0.5f, panel.zoomSld.value);
		// The headquarters marker follows the zoom: at half zoom its x falls from 42.97 to 32.42.
		Assert.Equal(32.42f, panel.testTfm.anchoredPosition.x, 2);

		// The fish tab chosen before Close is kept. The next Activate reopens on it, and with
		// hasCheckedMap now true the help panel stays shut.
		panel.ClickFishCat(true);
		panel.Close();
		Assert.True(CameraManager.instance.cam.enabled);
		Assert.False(GlobalAssetManager.Instance.isMapMode);
		panel.Activate();
		Assert.False(panel.helpPanelUI.gameObject.activeSelf);
		Assert.True(panel.waterContentsSubPanelUI.gameObject.activeSelf && panel.waterContentsTopBarGrp.activeSelf);
		Assert.False(panel.naturalResourceSubPanelUI.gameObject.activeSelf);
	}

	[Fact]
	public void J64_ResourcesTab_RowsKnownAndUnknownMarkersAndToggles()
	{
		Player me = TestScene.PlayGame();
		// A coal mine on the other island: the home island's two stone deposits are known from the start.
		var mine = Put(new MountainNaturalResourceMine { naturalResourceTypeId = NaturalResourceID.COAL }, 10, 0);
		// Put set only the mine's layer, so here the layer is pointed back at the mine, and the
		// mine joins the game's mine list too.
		mine.occupierData.mainBaseLayer.occupier = mine;
		Game.instance.mountainNaturalResourceMines.Add(mine);
		var panel = GameUI.instance.mapOverviewPanelUI;
		panel.Activate();
		var tab = panel.naturalResourceSubPanelUI;
		MapOverviewNaturalResourceIndicatorUI[] Known() => Shown<MapOverviewNaturalResourceIndicatorUI>(tab.indicatorHolderTfm);
		// The first row is stone: two known deposits of 100 give 200 in deposits and no infinite
		// sources.
		Assert.Equal(("0", "200"), (Shown<MapOverviewNaturalResourceRowUI>(tab.rowHolder)[0].infiniteAmountLbl.text, Shown<MapOverviewNaturalResourceRowUI>(tab.rowHolder)[0].depositAmountLbl.text));
		// The unseen coal mine counts as one unrevealed entry and gets one unknown marker.
		Assert.Equal(("Unrevealed", "1"), (tab.unrevealedNaturalResourceRowUI.titleLbl.text, tab.unrevealedNaturalResourceRowUI.infiniteAmountLbl.text));
		Assert.Single(Shown<MapOverviewUnknownNaturalResourceIndicatorUI>(tab.indicatorHolderTfm));
		Assert.Equal(new[] { "100", "100" }, Known().Select(marker => marker.amountLbl.text));
		Assert.Equal(("1", "2"), (panel.currentDiscoveredIslandsLbl.text, panel.totalIslandsLbl.text));

		panel.Close();
		// Scouting the mine's layer reveals it. The panel is closed and reopened so its rows are
		// read again.
		Assert.True(Game.instance.RecordUserCommand(new ScoutUserCommand(mine.occupierData.mainBaseLayer), me));
		panel.Activate();
		var rows = Shown<MapOverviewNaturalResourceRowUI>(tab.rowHolder);
		// Once the mine is seen, a Coal row sits between Stone and Iron Ore, with the mine as one
		// infinite source and no deposits.
		Assert.Equal(new[] { "Stone", "Coal", "Iron Ore" }, rows.Select(row => row.titleLbl.text));
		Assert.Equal(("1", "0"), (rows[1].infiniteAmountLbl.text, rows[1].depositAmountLbl.text));
		// Only the stone row's marker toggle starts on.
		Assert.Equal(new[] { true, false, false }, rows.Select(row => row.indicatorTgl.isOn));
		Assert.True(tab.unrevealedNaturalResourceRowUI.gameObject.activeSelf);
		Assert.Equal("0", tab.unrevealedNaturalResourceRowUI.infiniteAmountLbl.text);
		// Scouting the mine also discovers the second island, so both count.
		Assert.Equal(("2", "2"), (panel.currentDiscoveredIslandsLbl.text, panel.totalIslandsLbl.text));

		// Turning coal on adds the mine's marker to the two stone ones; only the mine's marker
		// shows the infinity image.
		rows[1].indicatorTgl.isOn = true;
		Assert.Equal(3, Known().Length);
		Assert.Single(Known(), marker => marker.infinityImg.gameObject.activeSelf);
		// With any row off, a header click turns every row on. With all rows on, the next click
		// turns them all off, which clears known and unknown markers alike.
		panel.ClickVisHeader();
		Assert.True(rows.All(row => row.indicatorTgl.isOn));
		Assert.Equal(3, Known().Length);
		panel.ClickVisHeader();
		Assert.Empty(Known());
		Assert.Empty(Shown<MapOverviewUnknownNaturalResourceIndicatorUI>(tab.indicatorHolderTfm));
	}

	[Fact]
	public void J65_FishTab_RowsMarkersAndDeepSeaByFishingStation()
	{
		Player me = TestScene.PlayGame();
		// ForceProcessWaterContentGroups forms the water content groups, including the new
		// deep-sea rock fish at (0, 7), before the scout.
		Put(new WaterContent { typeId = WaterContentID.DEEP_SEA_ROCK_FISH }, 0, 7);
		Game.instance.ForceProcessWaterContentGroups();
		// The map's rock fish: one of its two spots is scouted.
		Assert.True(Game.instance.RecordUserCommand(new ScoutUserCommand(Game.instance.floorData.GetFloorTile(new FloorIntVector2(10, 3)).layers[0]), me));
		var panel = GameUI.instance.mapOverviewPanelUI;
		panel.Activate();
		panel.ClickFishCat(true);
		var tab = panel.waterContentsSubPanelUI;

		var rows = Shown<MapOverviewWaterContentRowUI>(tab.rowHolder);
		Assert.Equal(new[] { "Rock Fish", "Deep-Sea Lobster", "Deep-Sea Rock Fish" }, rows.Select(row => row.titleLbl.text));
		// Only the scouted rock fish group counts; the deep-sea rows show 0 while unseen.
		Assert.Equal(new[] { "1", "0", "0" }, rows.Select(row => row.infiniteAmountLbl.text));
		Assert.True(tab.unrevealedWaterContentSpotsRowUI.gameObject.activeSelf);
		Assert.Equal(("Unrevealed", "2"), (tab.unrevealedWaterContentSpotsRowUI.titleLbl.text, tab.unrevealedWaterContentSpotsRowUI.infiniteAmountLbl.text));
		MapOverviewWaterContentIndicatorUI[] Known() => Shown<MapOverviewWaterContentIndicatorUI>(tab.indicatorHolderTfm);
		// Unseen: the other rock fish spot and the deep-sea spot, one marker a group.
		Assert.Equal(2, Shown<MapOverviewUnknownWaterContentIndicatorUI>(tab.indicatorHolderTfm).Length);
		Assert.Single(Known());

		// With the rock fish row off, its marker goes. The header click, with a row off, turns the
		// rows back on.
		rows[0].indicatorTgl.isOn = false;
		Assert.Empty(Known());
		panel.ClickVisHeader();
		Assert.Single(Known());

		panel.Close();
		// With the fishing station unavailable, InitGame rebuilds the tab and only the Rock Fish
		// row is left.
		BuildingID.Fishing_Station.ToInfo().isAvailable = false;
		panel.InitGame();
		panel.Activate();
		Assert.Equal("Rock Fish", Shown<MapOverviewWaterContentRowUI>(tab.rowHolder).Single().titleLbl.text);
	}

	[Fact]
	public void J66_Minimap_HoverDragAndDoubleClickJump()
	{
		TestScene.PlayGame();
		var panel = GameUI.instance.mapOverviewPanelUI;
		panel.Activate();
		var holder = panel.mapHolderUI;
		CameraManager cameras = CameraManager.instance;

		// Two clicks nine frames apart are not a double-click, so the panel stays open.
		StandIn.mousePosition = OverMap(0.25f, 0.5f);
		holder.OnPointerEnter(null);
		StandIn.Frame();
		holder.OnPointerClick(null);
		StandIn.Frames(9);
		holder.OnPointerClick(null);
		Assert.True(panel.gameObject.activeSelf);

		// A click one frame after the previous one is a double-click: the camera jumps to the
		// pointed spot, the panel closes and map mode ends.
		StandIn.mousePosition = OverMap(0.75f, 0.5f);
		StandIn.Frame();
		holder.OnPointerClick(null);
		Assert.False(panel.gameObject.activeSelf);
		Assert.True(cameras.cam.enabled);
		Assert.False(GlobalAssetManager.Instance.isMapMode);
		// The whole floor shows at 135 pixels a tile about (6, 4): three quarters across is x 9.56.
		Assert.Equal(9.56f, cameras.cam.transform.position.x, 2);
		Assert.Equal(4f, cameras.cam.transform.position.y, 2);

		panel.Activate();
		// The hover started above ends, and zoom factor 1 is set before the drag.
		holder.OnPointerExit(null);
		cameras.SetZoomFactor(1f);
		StandIn.Frame();
		StandIn.mousePosition = OverMap(0.5f, 0.5f);
		// Dragging from the centre to a quarter across moves the map camera against the pointer,
		// from x 6 to 6.89.
		holder.OnBeginDrag(null);
		StandIn.mousePosition = OverMap(0.25f, 0.5f);
		holder.OnDrag(null);
		holder.OnEndDrag(null);
		StandIn.Frame();
		// At 540 pixels a tile, a quarter of the 1920 wide view is 0.89 tiles.
		Assert.Equal(6.89f, cameras.mapCam.transform.position.x, 2);
	}

	[Fact]
	public void J67_EditorOverview_BothTabsWithoutHeadquarters()
	{
		TestScene.Build();
		// After a test play of the scenario saved as a user scenario, ReturnFromTestScenario
		// leaves the game in the editor with that map.
		ResourceSingleton<ScenarioManager>.Instance.SaveUserScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B), "_last_tested");
		CoreManager.instance.PlayTestSandbox("_last_tested", ScenarioGame.Type.User, ScenarioDifficulty.NORMAL, new SandboxGameSettings());
		CoreManager.instance.ReturnFromTestScenario();
		Put(new WaterContent { typeId = WaterContentID.DEEP_SEA_ROCK_FISH }, 0, 7);
		// A new editor panel needs InitGame before Activate.
		var panel = new GameObject("MapEditorMapOverviewPanelUI").AddComponent<MapEditorMapOverviewPanelUI>();
		panel.InitGame();
		panel.Activate();
		StandIn.Frame();

		var resources = panel.naturalResourceSubPanelUI;
		var stone = Shown<MapOverviewNaturalResourceRowUI>(resources.rowHolder)[0];
		Assert.Equal(("0", "200"), (stone.infiniteAmountLbl.text, stone.depositAmountLbl.text));
		// In the editor nothing counts as unrevealed, so the unrevealed row is hidden and both
		// stone deposits show their markers.
		Assert.False(resources.unrevealedNaturalResourceRowUI.gameObject.activeSelf);
		Assert.Equal(new[] { "100", "100" }, Shown<MapOverviewNaturalResourceIndicatorUI>(resources.indicatorHolderTfm).Select(marker => marker.amountLbl.text));
		// With no headquarters, the marker stays at the origin.
		Assert.Equal(Vector2.zero, panel.testTfm.anchoredPosition);
		Assert.Null(Player.me.headquarters);

		panel.ClickFishCat(true);
		var fish = panel.waterContentsSubPanelUI;
		Assert.False(resources.gameObject.activeSelf);
		// The map's two rock fish form one group each; a deep-sea fish forms none and counts as a spot.
		Assert.Equal(new[] { "2", "0", "1" }, Shown<MapOverviewWaterContentRowUI>(fish.rowHolder).Select(row => row.infiniteAmountLbl.text));
		Assert.Equal(3, Shown<MapOverviewWaterContentIndicatorUI>(fish.indicatorHolderTfm).Length);
		Assert.Empty(Shown<MapOverviewUnknownWaterContentIndicatorUI>(fish.indicatorHolderTfm));
		// On the fish tab the header's visibility toggle turns the fish markers off, not the deposits'.
		panel.ClickVisHeader();
		Assert.Empty(Shown<MapOverviewWaterContentIndicatorUI>(fish.indicatorHolderTfm));
		Assert.Empty(Shown<MapOverviewNaturalResourceIndicatorUI>(resources.indicatorHolderTfm));

		// A double-click on the editor's own map jumps there and closes it.
		MapEditorMapOverviewPanelUI editorPanel = MapEditorUI.instance.mapPanelUI;
		// ClickMap opens the editor's map panel. The two clicks with one frame between them make a
		// double-click.
		MapEditorUI.instance.ClickMap();
		editorPanel.mapHolderUI.OnPointerClick(null);
		StandIn.Frame();
		editorPanel.mapHolderUI.OnPointerClick(null);
		Assert.False(editorPanel.gameObject.activeSelf);
		Assert.True(CameraManager.instance.cam.enabled);

		// Left open, it closes with the editor: the test game has its world camera, not map mode.
		MapEditorUI.instance.ClickMap();
		// TestPlay starts the test game while the panel is still open.
		J52_J62_J74_MapEditorTests.TestPlay();
		Assert.True(CameraManager.instance.cam.enabled);
		Assert.False(GlobalAssetManager.Instance.isMapMode);
	}

	[Fact]
	public void J68_MapTypeIcon_OneIconForEachType()
	{
		// Init is called on the same icon for every type. The Single check shows that each call
		// leaves exactly one image active, the one matching its type, and switches the earlier one
		// off.
		var icon = new GameObject("MapTypeIconUI").AddComponent<MapTypeIconUI>();
		var expected = new (ScenarioGame.Type, UnityEngine.UI.Image)[]
		{
			(ScenarioGame.Type.Core_Multiplayer_Coop1, icon.coreImg), (ScenarioGame.Type.Core_Multiplayer_DLC1, icon.coreDLCImg),
			(ScenarioGame.Type.Workshop, icon.workshopImg), (ScenarioGame.Type.User, icon.localImg),
			(ScenarioGame.Type.Frontier, icon.frontierImg), (ScenarioGame.Type.Challenge, icon.challengeImg),
			(ScenarioGame.Type.Sandbox, icon.sandboxImg), (ScenarioGame.Type.Random, icon.randomImg),
		};
		foreach (var (type, image) in expected)
		{
			icon.Init(type);
			Assert.Equal(image, icon.GetComponentsInChildren<UnityEngine.UI.Image>().Single());
		}
	}
}

/*
 * Drives the game's input states with mouse and keys: scouting, corner and side sculpting, sculpt
 * resets, placing a scenario start marker, and the map editor's sculpt, clear and cliff panels.
 * Each test switches InputManager to a mode and moves the pointer with PointAt, which turns a
 * world point into a screen point and advances a frame. It then checks overlays, tooltips, the
 * mode and the last processed user command. FreeLand, OwnLand and Elsewhere take the first tile
 * that meets their conditions, so they depend on the scene's map, and First throws if none does.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J69_J73_InputStatesTests
{
	static void PointAt(float x, float y)
	{
		StandIn.mousePosition = CameraManager.instance.cam.WorldToScreenPoint(new Vector3(x, y, 0f));
		StandIn.Frame();
	}

	/// <summary>
	/// The pointer moves and a frame passes before the press, so the state has already hovered the
	/// spot. Another frame after the click lets it react.
	/// </summary>
	static void Click(float x, float y)
	{
		PointAt(x, y);
		StandIn.ClickMouseButton(0);
		StandIn.Frame();
	}

	static void Press(KeyCode key)
	{
		// The key is held for one frame, then released without a further frame.
		StandIn.PressKey(key);
		StandIn.Frame();
		StandIn.ReleaseKey(key);
	}

	/// <summary>A land layer with land to its north, east and south, nothing on them and no owner.</summary>
	static FloorTileLayer FreeLand()
	{
		FloorData floor = Game.instance.floorData;
		// Only the north, east and south neighbours are checked, and each must be land that is
		// empty and has no owner; west is never checked.
		return floor.tiles.Select(tile => floor.GetLandLayer(tile.coord))
			.Where(l => l != null && l.parentTile.owner == null && new[] { new FloorIntVector2(0, 1), new FloorIntVector2(1, 0), new FloorIntVector2(0, -1) }
				.All(d => floor.GetLandLayer(l.coord + d) is FloorTileLayer n && n.IsUnoccupied() && n.parentTile.owner == null) && l.IsUnoccupied())
			.First();
	}

	/// <summary>
	/// In a played game: a land layer the local player holds from the start, with land to its north,
	/// east and south, nothing on them.
	/// </summary>
	static FloorTileLayer OwnLand()
	{
		FloorData floor = Game.instance.floorData;
		// Unlike FreeLand, the neighbours here need only be empty; their owner is not checked.
		return floor.tiles.Select(tile => floor.GetLandLayer(tile.coord))
			.Where(l => l != null && l.parentTile.owner == Player.me
				&& new[] { new FloorIntVector2(0, 1), new FloorIntVector2(1, 0), new FloorIntVector2(0, -1) }.All(d => floor.GetLandLayer(l.coord + d) is FloorTileLayer n && n.IsUnoccupied()) && l.IsUnoccupied())
			.First();
	}

	/// <summary>In a played game: a land layer on an island the local player does not hold.</summary>
	static FloorTileLayer Elsewhere()
	{
		FloorData floor = Game.instance.floorData;
		// Any owner other than the local player passes, so tiles with no owner are included.
		return floor.tiles.Select(tile => floor.GetLandLayer(tile.coord)).First(l => l != null && l.parentTile.owner != Player.me && l.IsUnoccupied());
	}

	static HighlightOverlayGroup Overlays()
	{
		// Single also asserts that exactly one highlight overlay group exists.
		return GameRender.instance.floorRender.highlightOverlayRenderManager.groups.Single();
	}

	static InputManager.InputMode Mode()
	{
		return InputManager.instance.currentInputState.inputMode;
	}

	static UserCommand LastCommand()
	{
		// Tests compare the count of this list before and after a click, which shows when a
		// refused action recorded nothing.
		return Game.instance.sinceLastLoadProcessedUserCommands.Last();
	}

	[Fact]
	public void J69_ScoutAFoggedTile()
	{
		Player me = TestScene.PlayGame();
		FloorTileLayer layer = Elsewhere();
		// The chosen tile starts hidden from the local player.
		Assert.Equal(FogOfWarState.HIDDEN, layer.parentTile.GetFogOfWar(me));
		InputManager.instance.SwitchInputMode(InputManager.InputMode.SCOUT);
		PointAt(layer.coord.x, layer.coord.y);
		Assert.Equal(TerrainOverlayTypeId.BuildValid, Overlays().overlays[layer]);

		// The click records a ScoutUserCommand, clears the fog and returns the input to SELECT.
		StandIn.ClickMouseButton(0);
		StandIn.Frame();
		Assert.IsType<ScoutUserCommand>(LastCommand());
		Assert.Equal(FogOfWarState.CLEAR, layer.parentTile.GetFogOfWar(me));
		Assert.Equal(InputManager.InputMode.SELECT, Mode());

		int count = Game.instance.sinceLastLoadProcessedUserCommands.Count;
		// Scouting a tile that is already clear shows no overlay and records nothing. The mode
		// stays SCOUT until Escape.
		InputManager.instance.SwitchInputMode(InputManager.InputMode.SCOUT);
		Click(layer.coord.x, layer.coord.y);
		Assert.Empty(Overlays().overlays);
		Assert.Equal(count, Game.instance.sinceLastLoadProcessedUserCommands.Count);
		Assert.Equal(InputManager.InputMode.SCOUT, Mode());
		Press(KeyCode.Escape);
		Assert.Equal(InputManager.InputMode.SELECT, Mode());
	}

	[Fact]
	public void J70_DragACorner()
	{
		TestScene.PlayGame();
		FloorTileLayer layer = OwnLand();
		FloorTileLayer east = Game.instance.floorData.GetLandLayer(layer.coord + new FloorIntVector2(1, 0));
		// A point a quarter tile up and right of the centre picks the top-right corner, which is
		// index 1 in the height arrays.
		float x = layer.coord.x + 0.25f, y = layer.coord.y + 0.25f;
		InputManager.instance.SwitchInputMode(InputManager.InputMode.SCULPT_CORNER);
		PointAt(x, y);
		Assert.Equal(TerrainOverlayTypeId.SculptCornerTR, Overlays().overlays[layer]);
		Assert.Equal("Sculpt CORNER", GameUI.instance.tooltip2UI.mainLabel.text);

		// Up 0.2 world units: 3.8 steps, 3 whole ones; Esc puts the corner back.
		StandIn.PressMouseButton(0);
		StandIn.Frame();
		PointAt(x, y + 0.2f);
		Assert.Equal(3, layer.renderUpperHeightData[1]);
		// Escape during the drag restores the rendered corner but keeps the sculpt mode.
		Press(KeyCode.Escape);
		Assert.Equal(0, layer.renderUpperHeightData[1]);
		Assert.Equal(InputManager.InputMode.SCULPT_CORNER, Mode());
		StandIn.ReleaseMouseButton(0);
		StandIn.Frame();

		// A full drag is press, hover at the start, move, then release with a frame; only the
		// release records DoSculptUserCommand and writes the heights.
		StandIn.PressMouseButton(0);
		PointAt(x, y);
		PointAt(x, y + 0.2f);
		StandIn.ReleaseMouseButton(0);
		StandIn.Frame();
		Assert.IsType<DoSculptUserCommand>(LastCommand());
		Assert.Equal(new[] { 0, 3, 0, 0 }, layer.heights.Take(4));

		// With Ctrl the corner takes the nearest height of the corners it shares: 5, not 3 + 3.
		east.SetUpperHeights(new[] { 5, 0, 0, 0 });
		StandIn.PressKey(KeyCode.LeftControl);
		StandIn.PressMouseButton(0);
		PointAt(x, y);
		PointAt(x, y + 0.2f);
		Assert.Equal(5, layer.renderUpperHeightData[1]);
		StandIn.ReleaseMouseButton(0);
		StandIn.Frame();
		StandIn.ReleaseKey(KeyCode.LeftControl);
		Assert.Equal(5, layer.heights[1]);

		// On land the player does not hold, the overlay is the invalid corner, a toast explains
		// why, and the heights stay at 0.
		FloorTileLayer elsewhere = Elsewhere();
		Click(elsewhere.coord.x + 0.25f, elsewhere.coord.y + 0.25f);
		Assert.Equal(TerrainOverlayTypeId.SculptCornerTR_Invalid, Overlays().overlays[elsewhere]);
		Assert.Equal("CAN'T SCULPT CORNER", GameUI.instance.tooltip2UI.mainLabel.text);
		Assert.True(GameUI.instance.infoToast.gameObject.activeSelf);
		Assert.Equal(("CAN'T SCULPT", "Only your own land can be sculpted"), (GameUI.instance.infoToast.titleLbl.text, GameUI.instance.infoToast.messageLbl.text));
		Assert.Equal(new[] { 0, 0, 0, 0 }, elsewhere.heights.Take(4));
	}

	[Fact]
	public void J71_ResetATileOrOneSide()
	{
		TestScene.PlayGame();
		FloorTileLayer layer = OwnLand();
		FloorTileLayer other = Elsewhere();
		layer.SetUpperHeights(new[] { 4, 4, 4, 4 });
		other.SetUpperHeights(new[] { 4, 4, 4, 4 });

		InputManager.instance.SwitchInputMode(InputManager.InputMode.SCULPT_RESET);
		// On own land a reset click records DoSculptResetUserCommand and returns all four corners
		// to 0. On other land it records nothing and the heights stay at 4.
		Click(layer.coord.x, layer.coord.y);
		Assert.Equal(TerrainOverlayTypeId.SculptWhole, Overlays().overlays[layer]);
		Assert.IsType<DoSculptResetUserCommand>(LastCommand());
		Assert.Equal(new[] { 0, 0, 0, 0 }, layer.heights.Take(4));
		int count = Game.instance.sinceLastLoadProcessedUserCommands.Count;
		Click(other.coord.x, other.coord.y);
		Assert.Equal(new[] { 4, 4, 4, 4 }, other.heights.Take(4));
		Assert.Equal(count, Game.instance.sinceLastLoadProcessedUserCommands.Count);

		// The south side: its two corners, BL and BR, go back.
		layer.SetUpperHeights(new[] { 4, 4, 4, 4 });
		InputManager.instance.SwitchInputMode(InputManager.InputMode.SCULPT_SIDE_RESET);
		// A point 0.3 below the centre picks the south side, whose corners are indices 2 and 3
		// here.
		Click(layer.coord.x, layer.coord.y - 0.3f);
		Assert.Equal(TerrainOverlayTypeId.SculptSideS, Overlays().overlays[layer]);
		Assert.Equal("Sculpt SIDE", GameUI.instance.tooltip2UI.mainLabel.text);
		Assert.IsType<DoSculptSideResetUserCommand>(LastCommand());
		Assert.Equal(new[] { 4, 4, 0, 0 }, layer.heights.Take(4));
		Click(other.coord.x, other.coord.y - 0.3f);
		Assert.Equal(TerrainOverlayTypeId.SculptSideS_Invalid, Overlays().overlays[other]);
		Assert.Equal(new[] { 4, 4, 4, 4 }, other.heights.Take(4));
		// Only the side reset on own land was recorded since count; the refused one adds nothing.
		Assert.Equal(count + 1, Game.instance.sinceLastLoadProcessedUserCommands.Count);
	}

	[Fact]
	public void J70_J71_SculptCommandsReplayFromTheirBytes()
	{
		Player me = TestScene.PlayGame();
		FloorTileLayer layer = Elsewhere();
		var buffer = new byte[256];
		var heightRef = new FloorTileLayerHeightRef { layerRef = layer.GetRef(), cornerHeights = new[] { 1, 2, 3, 4 } };
		// Each command is encoded into the buffer and decoded into a copy, and only the copy is
		// recorded. The results therefore show what the bytes carried.
		foreach (UserCommand command in new UserCommand[] { new DoSculptUserCommand(new List<FloorTileLayerHeightRef> { heightRef }), new DoSculptSideResetUserCommand(layer, 3), new ScoutUserCommand(layer) })
		{
			DataEncoder.Encode(command, buffer, 0);
			DataEncoder.Decode(out UserCommand copy, buffer, 0);
			Assert.True(Game.instance.RecordUserCommand(copy, me));
		}
		// The sculpt sets 1, 2, 3, 4, and then the side 3 reset zeroes corners 0 and 1, which
		// leaves 0, 0, 3, 4.
		Assert.Equal(new[] { 0, 0, 3, 4 }, layer.heights.Take(4));
		Assert.Equal(FogOfWarState.CLEAR, layer.parentTile.GetFogOfWar(me));
	}

	[Fact]
	public void J72_PlaceAStartMarker()
	{
		J52_J62_J74_MapEditorTests.Editor();
		ScenarioPlayer scenarioPlayer = Game.instance.editorCurrentScenarioGame.scenarioData.players[0];
		FloorTileLayer start = Game.instance.floorData.GetLandLayer(scenarioPlayer.startCoord);
		Utility marker = scenarioPlayer.GetStartMarker();
		// The scenario's first player starts with its marker on its start layer.
		Assert.Same(marker, start.occupier);
		FloorTileLayer layer = FreeLand();
		FloorTileLayer east = Game.instance.floorData.GetLandLayer(layer.coord + new FloorIntVector2(1, 0));
		FloorTileLayer north = Game.instance.floorData.GetLandLayer(layer.coord + new FloorIntVector2(0, 1));

		// With no player set yet the mode shows and places nothing.
		InputManager.instance.SwitchInputMode(InputManager.InputMode.SCENARIO_PLAYER_START_POSITION);
		Click(layer.coord.x, layer.coord.y);
		Assert.Empty(Overlays().overlays);
		// SetPlayer has to follow every switch into this mode, since the mode alone shows and
		// places nothing.
		void StartPlacing()
		{
			InputManager.instance.SwitchInputMode(InputManager.InputMode.SCENARIO_PLAYER_START_POSITION);
			((InputScenarioPlayerStartPositionState)InputManager.instance.currentInputState).SetPlayer(scenarioPlayer);
		}
		StartPlacing();
		Assert.Equal("Player Start", MapEditorUI.instance.headerLbl.text);
		PointAt(layer.coord.x, layer.coord.y);
		// The marker covers two layers, its own and, unrotated, the one to the north. R turns it
		// to cover the one to the east.
		Assert.Equal(new[] { layer, north }, Overlays().overlays.Keys);
		Assert.Equal(TerrainOverlayTypeId.SelectionValid, Overlays().overlays[north]);
		Press(KeyCode.R);
		Assert.Equal(new[] { layer, east }, Overlays().overlays.Keys);
		Click(layer.coord.x, layer.coord.y);
		// The click moves the same marker object, sets its rotation to (1, 0), and switches the
		// mode to GOD_SELECT.
		Assert.Same(marker, scenarioPlayer.GetStartMarker());
		Assert.Same(marker, layer.occupier);
		Assert.Null(start.occupier);
		Assert.Equal(new FloorIntVector2(1, 0), marker.occupierData.rotation);
		Assert.Equal(InputManager.InputMode.GOD_SELECT, Mode());

		// Below the marker the footprint reaches it: refused.
		FloorTileLayer south = Game.instance.floorData.GetLandLayer(layer.coord + new FloorIntVector2(0, -1));
		StartPlacing();
		Click(south.coord.x, south.coord.y);
		Assert.Equal(TerrainOverlayTypeId.SelectionBlocked, Overlays().overlays[south]);
		Assert.Same(layer, marker.occupierData.mainBaseLayer);
		// A refused placement keeps the mode, so the next click can place the marker without
		// switching again.
		Assert.Equal(InputManager.InputMode.SCENARIO_PLAYER_START_POSITION, Mode());

		Click(north.coord.x, north.coord.y);
		Assert.Same(marker, scenarioPlayer.GetStartMarker());
		Assert.Same(marker, north.occupier);
		Assert.Null(layer.occupier);
		// Moving the marker raises only PositionUpdated events on it.
		Assert.All(marker.events, e => Assert.Equal(EntityEvent.Type.PositionUpdated, e));

		// The test game puts the headquarters where the marker was moved to.
		Assert.Equal(north.coord, J52_J62_J74_MapEditorTests.TestPlay().scenarioData.players[0].startCoord);
		Assert.Equal(north.coord, Game.instance.playerManager.players[0].headquarters.occupierData.mainBaseLayer.coord);
	}

	[Fact]
	public void J73_MapEditorToolPanels()
	{
		MapEditorUI ui = J52_J62_J74_MapEditorTests.Editor();
		ui.ReceiveHotkey(HotKeyID.MapEditorSelectGodSculpt);
		var sculptPanel = new GameObject("BlockSculpt").AddComponent<ScenarioBlockSculptPanel>();
		sculptPanel.Activate();
		Assert.StartsWith("Click and drag to adjust\nHold [Ctrl] to Flatten", sculptPanel.mainLbl.text);
		// Vertex mode shortens the label and drops the Ctrl hint.
		sculptPanel.ClickModeVertex(true);
		Assert.Equal(InputGodBlockSculptState.SculptMode.VERTEX, ((InputGodBlockSculptState)InputManager.instance.currentInputState).sculptMode);
		Assert.True(sculptPanel.modeVertexTgl.isOn);
		Assert.Equal("Click and drag to adjust", sculptPanel.mainLbl.text);

		// The block-sculpt tool has no mode on the tool bar: its state is put in as its panel expects.
		// A drag of 0.2 up moves the vertex, the corner (TR here) on all four tiles that share it, by 3.
		FloorTileLayer layer = FreeLand();
		FloorData floor = Game.instance.floorData;
		InputManager.instance.currentInputState = new InputGodBlockSculptState(InputManager.InputMode.GOD_SCULPT, false);
		void Drag(float x, float y)
		{
			StandIn.PressMouseButton(0);
			PointAt(x, y);
			PointAt(x, y + 0.2f);
			StandIn.ReleaseMouseButton(0);
			StandIn.Frame();
		}
		// ClickModeVertex is called again because the state set above is a new one.
		sculptPanel.ClickModeVertex(true);
		Drag(layer.coord.x + 0.25f, layer.coord.y + 0.25f);
		Assert.IsType<DoSculptUserCommand>(LastCommand());
		Assert.Equal(new[] { 0, 3, 0, 0 }, layer.heights.Take(4));
		// The shared vertex is index 1 on this tile, index 0 on the east tile, index 3 on the
		// north tile and index 2 on the north-east tile.
		Assert.Equal(3, floor.GetLandLayer(layer.coord + new FloorIntVector2(1, 0)).heights[0]);
		Assert.Equal(3, floor.GetLandLayer(layer.coord + new FloorIntVector2(0, 1)).heights[3]);
		Assert.Equal(3, floor.GetLandLayer(layer.coord + new FloorIntVector2(1, 1)).heights[2]);
		sculptPanel.ClickModeSide(true);
		// Side mode raises the south side on this tile only: corners 2 and 3 go up by 3, and the
		// southern neighbour's corner 0 stays 0.
		Drag(layer.coord.x, layer.coord.y - 0.3f);
		Assert.Equal(new[] { 0, 3, 3, 3 }, layer.heights.Take(4));
		Assert.Equal(0, floor.GetLandLayer(layer.coord + new FloorIntVector2(0, -1)).heights[0]);

		ui.ReceiveHotkey(HotKeyID.MapEditorSelectRemoveBrush);
		var clearPanel = ui.removeBrushUI;
		Assert.Equal(("10", true), (clearPanel.brushSizeIpt.text, clearPanel.gameObject.activeSelf));
		// The brush box starts at 10. Entering 25 gives a brush size of 2.5, and the non-number
		// "big" is ignored, so the text stays 25.
		clearPanel.OnEndEditBrushSize("25");
		clearPanel.OnEndEditBrushSize("big");
		Assert.Equal(2.5f, ((InputGodClearEntitiesState)InputManager.instance.currentInputState).currentBrushSize);
		Assert.Equal("25", clearPanel.brushSizeIpt.text);

		// A stroke from (4, 2) to (5, 2) clears the trees and stone within 2.5 tiles of either;
		// water is left as it is. The saved map keeps the two trees and the stone beyond.
		StandIn.PressMouseButton(0);
		PointAt(4f, 2f);
		PointAt(5f, 2f);
		StandIn.ReleaseMouseButton(0);
		Click(0f, 0f);
		Assert.Equal(2, Game.instance.GetFloraCount());
		// The saved terrain rows are joined so trees and stone can be counted one character at a
		// time.
		string saved = string.Concat(J52_J62_J74_MapEditorTests.TestPlay().terrainData.rows);
		Assert.Equal((2, 1), (saved.Count(c => c == ScenarioTerrainData.TREE), saved.Count(c => c == ScenarioTerrainData.STONE)));

		var cliffsPanel = new GameObject("Cliffs").AddComponent<ScenarioCliffsPanel>();
		// Activate shows a panel that was created inactive.
		cliffsPanel.gameObject.SetActive(false);
		cliffsPanel.Activate();
		Assert.True(cliffsPanel.gameObject.activeSelf);
	}
}

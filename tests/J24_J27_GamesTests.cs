/*
 * Drives whole games through CoreManager and checks what comes out of each: a generated random
 * map, a core scenario, a test sandbox and the return to the editor, a save and load that must
 * restore state and keep ticking, a hosted game with teams, a random game whose save names mods,
 * command replay, and leaving a game. Each test first calls TestScene.Build. Every new game
 * replaces Game.instance and Player.me, so references kept from an earlier game are compared with
 * the new ones rather than reused. The asserted tick counts advance by one for each StandIn frame.
 */
using System.Collections.Generic;
using System.Linq;
using MiroRix.UI;
using UnityEngine;
using Xunit;

public class J24_J27_GamesTests
{
	/// <summary>
	/// Empty component that only hosts an event listener, so J27 can check that an event emitted
	/// after leaving no longer reaches it.
	/// </summary>
	class Listener : MonoBehaviour
	{
	}

	/// <summary>
	/// The core scenario SCENARIO_B, which most tests here play; J24 also compares its terrain rows
	/// with the loaded map.
	/// </summary>
	static ScenarioGame CoreScenario()
	{
		return ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B);
	}

	/// <summary>
	/// Plays it on normal difficulty with false as the third argument; the hosted-game test passes
	/// true there.
	/// </summary>
	static void PlayCoreScenario()
	{
		CoreManager.instance.PlayScenario(CoreScenario(), ScenarioDifficulty.NORMAL, false, null, 0);
	}

	[Fact]
	public void J24_StartRandomGameScenarioAndTestSandbox()
	{
		TestScene.Build();
		// The settings list only one player spec, yet the asserts below find a second player that
		// is an AI.
		var settings = new MapGenerationSettings { seed = 5, tickLimit = 3000, playerSpecs = { new MapGenerationSettings.PlayerSpec() } };
		settings.victoryConditions.Add(new ScenarioVictoryCashMoneyBalanceInfo { targetAmount = 900f });
		// "frontier_x" and "mod_a" come back as the game's active frontier and mod ids, checked
		// with the tick limit further down.
		CoreManager.instance.PlayRandomGame(settings, "frontier_x", false, new List<string> { "mod_a" });

		Game game = Game.instance;
		Assert.Equal(Game.Mode.CORE, game.mode);
		Assert.Equal((24, 24), (game.floorData.width, game.floorData.height));
		// GenerateTerrain is called again for the expected rows, so this holds only if seed 5
		// yields the same terrain on every call.
		Assert.Equal(settings.GenerateTerrain().rows, ScenarioTerrainData.FromFloor(game.floorData).rows);
		Assert.Contains(game.floorData.tiles, tile => tile.layers[0].type == FloorTileLayer.Type.LAND);
		Assert.Contains(game.floorData.tiles, tile => tile.layers[0].type == FloorTileLayer.Type.WATER);
		Assert.Same(game.playerManager.players[0], Player.me);
		Assert.True(game.playerManager.players[1].IsAI());
		// Each player's headquarters on free land; the first on the map's one island holds it, as in a scenario.
		Assert.Equal(new[] { FloorTileLayer.Type.LAND, FloorTileLayer.Type.LAND }, game.playerManager.players.Select(player => player.headquarters.occupierData.mainBaseLayer.type));
		Assert.NotSame(Player.me.headquarters.occupierData.mainBaseLayer, game.playerManager.players[1].headquarters.occupierData.mainBaseLayer);
		// The owned tile count must equal the coordinates of the map's single land mass; Single
		// throws if generation made more than one.
		Assert.Equal(game.floorData.landMasses.Single().coords.Count, Player.me.ccOwnedTileCoords.Count);
		// Every TREE character in the generated rows counts towards the available tree count.
		Assert.Equal(settings.GenerateTerrain().rows.Sum(row => row.Count(c => c == ScenarioTerrainData.TREE)), Player.me.availableTreeCount);
		GameUI.instance.mapOverviewPanelUI.Activate();
		// Opening the map overview must write no exception to the scene console during the next
		// frame.
		Assert.DoesNotContain("Exception", TestScene.Console(StandIn.Frame));
		Assert.Equal(900f, ((ScenarioVictoryCashMoneyBalanceInfo)game.victoryData.victoryConditions.Single()).targetAmount);
		Assert.Equal((3000, "frontier_x", "mod_a"), (game.gameTickLimit, game.activeFrontierId, game.activeModIds.Single()));
		Assert.True(CoreManager.instance.IsInGame());
		Assert.True(GameUI.instance.gameObject.activeSelf);
		Assert.Null(WindowManager.instance.currentWindow);

		// Playing a scenario while a game runs replaces Game.instance, so game still points at the
		// random game.
		PlayCoreScenario();
		Assert.NotSame(game, Game.instance);
		Assert.Equal(2, Game.instance.playerManager.players.Count);
		var monument = Assert.IsType<ScenarioVictoryConstructBuildingsInfo>(Game.instance.victoryData.victoryConditions.Single());
		Assert.Equal(BuildingID.Monument_Small, monument.buildingTypeId);
		Assert.Equal(12, Game.instance.floorData.width);
		Assert.Equal(CoreScenario().terrainData.rows, ScenarioTerrainData.FromFloor(Game.instance.floorData).rows);
		Assert.Equal(new[] { WaterContentID.ROCK_FISH, WaterContentID.ROCK_FISH }, Game.instance.waterContentGroups.Select(group => group.waterContentTypeId));

		ResourceSingleton<ScenarioManager>.Instance.SaveUserScenario(CoreScenario(), "_last_tested");
		// The sandbox runs the scenario just saved under "_last_tested", with the market on and
		// fog of war off.
		CoreManager.instance.PlayTestSandbox("_last_tested", ScenarioGame.Type.User, ScenarioDifficulty.NORMAL, new SandboxGameSettings { marketSetting = GameSettingMarket.ON, fogOfWarSetting = GameSettingFogOfWar.OFF });
		Assert.True(Game.instance.isSandbox && Game.instance.isMarketEnabled);
		Assert.True(GameUI.instance.colonyStatsPanelUI.cashMoneyTgl.gameObject.activeSelf);
		// The game's rules as Edit Sandbox shows them: no fog.
		Assert.True(WindowManager.instance.OpenWindow<EditSandboxWindow>().fogOfWarOffTgl.isOn);
		// Returning puts the tested scenario back into the editor, whose title is "First Landing".
		CoreManager.instance.ReturnFromTestScenario();
		Assert.Equal(Game.Mode.EDITOR, Game.instance.mode);
		Assert.True(CoreManager.instance.IsInScenarioEditor());
		Assert.Equal("First Landing", Game.instance.editorCurrentScenarioGame.title);
	}

	/// <summary>What the map holds: its rows of trees, stone and fish, the stone's amounts and the groups.</summary>
	static string MapContents(Game game)
	{
		// The three parts are separated by spaces, so one string comparison covers terrain,
		// resource amounts and group count, and any change to one of them after a load shows as a
		// mismatch.
		return string.Join("/", ScenarioTerrainData.FromFloor(game.floorData).rows) + " " + string.Join(",", game.naturalResourceGroups.SelectMany(g => g.naturalResources).Select(n => n.amount)) + " " + game.waterContentGroups.Count;
	}

	[Fact]
	public void J25_SaveAndLoad_StateComesBackRunning()
	{
		TestScene.Build();
		PlayCoreScenario();
		Game game = Game.instance;
		Player me = Player.me;
		Player rival = game.playerManager.players[1];
		// RecordUserCommand returns true when it accepts the command; the two renames come back
		// after the load as the colony names in player order.
		Assert.True(game.RecordUserCommand(new ChangeColonyNameUserCommand("New Haven"), me));
		Assert.True(game.RecordUserCommand(new ChangeColonyNameUserCommand("Rivalton"), rival));
		me.cashMoneyData.AddAmount(321f);
		rival.traderData.traderReputation = (TraderReputation)2;
		// The rival's monument is added before any frame runs; after the load the rival has won at
		// tick 60.
		rival.buildingsDict[BuildingID.Monument_Small].Add(new Building { typeId = BuildingID.Monument_Small });
		me.CompleteResearch(TechID.MINING_1, 0);
		// Repeated Check_Advice actions fill currentAdviceItems, which must be non-empty and must
		// reappear in the same order after the load.
		for (int i = 0; i < 40; i++)
		{
			me.ProcessAction((int)Player.Action.Check_Advice);
		}
		FloorTile tile = game.floorData.GetFloorTile(new FloorIntVector2(2, 3));
		// The height change at (2,3) and the workshop placed on that layer check that the load
		// links the building to that very loaded layer.
		tile.layers[0].heights[5] = 4;
		var workshop = new Building { typeId = BuildingID.Workshop, constructionData = new BuildingConstructionData() };
		workshop.occupierData.mainBaseLayer = tile.layers[0];
		game.AddEntity(workshop);
		me.buildings.Add(workshop);
		game.isMarketEnabled = true;
		// One click sets militarySize to 1, which the loaded player must keep.
		GameUI.instance.energyOverviewPanelUI.ClickIncreaseMilitary();
		// Picks the first tile still hidden from me and scouts it; after the load that tile must
		// read CLEAR.
		FloorTile fogged = game.floorData.tiles.First(t => t.GetFogOfWar(me) == FogOfWarState.HIDDEN);
		Assert.True(game.RecordUserCommand(new ScoutUserCommand(fogged.layers[0]), me));
		// Past the start's deposit alert, which a load does not raise again.
		StandIn.Frames(677);
		string map = MapContents(game);
		Assert.Equal("~~~~~~~~~~../~~..TT..~~~~/~...TTT...~~/~..S....T.3~/~.......S.~~/~~..T.....~~/~~~~..~~~3~~/~~~~~~~~~~~~ 100,100 2", map);
		// Owner ids are listed in tile order, so the comparison after the load also needs the same
		// tile order.
		var owners = game.floorData.tiles.Select(t => t.owner?.gameId).ToList();
		var ownedCoords = me.ccOwnedTileCoords.ToList();
		var advice = me.currentAdviceItems.Select(a => a.type).ToList();
		Assert.NotEmpty(advice);
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j25");
		CoreManager.instance.LeaveGame();

		CoreManager.instance.LoadGame("j25");
		Game loaded = Game.instance;
		Assert.True(CoreManager.instance.IsInGame());
		Assert.True(GameUI.instance.gameObject.activeSelf);
		Assert.Null(WindowManager.instance.currentWindow);
		// The tick resumes at 677 and the next frame makes it 678, so the loaded game is running.
		Assert.Equal(677, loaded.gameTick);
		StandIn.Frame();
		Assert.Equal(678, loaded.gameTick);
		Assert.Equal(map, MapContents(loaded));
		Assert.Equal(owners, loaded.floorData.tiles.Select(t => t.owner?.gameId));
		Assert.Equivalent(ownedCoords, Player.me.ccOwnedTileCoords, true);
		Assert.Empty(Player.me.notifications2);
		Assert.Equal(advice, Player.me.currentAdviceItems.Select(a => a.type));
		Assert.True(loaded.isMarketEnabled);
		Assert.Equal(ScenarioID.SCENARIO_B, loaded.scenarioData.scenarioId);
		Assert.IsType<ScenarioVictoryConstructBuildingsInfo>(loaded.victoryData.victoryConditions.Single());
		Assert.Equal(216000, loaded.victoryData.victoryMedalTimeBoundariesDict[VictoryMedalType.GOLD]);
		Assert.Equal(new[] { "New Haven", "Rivalton" }, loaded.playerManager.players.Select(p => p.colonyName));
		Assert.Equal(321f, Player.me.cashMoneyData.GetAmount());
		Assert.Equal(1, Player.me.militarySize);
		Assert.Equal(FogOfWarState.CLEAR, loaded.floorData.GetFloorTile(fogged.coord).GetFogOfWar(Player.me));
		Assert.Equal((TraderReputation)2, loaded.playerManager.players[1].traderData.traderReputation);
		Assert.Equal((true, 60), (loaded.playerManager.players[1].gameCompleteData.hasWon, loaded.playerManager.players[1].gameCompleteData.gameCompleteTick));
		Assert.True(loaded.playerManager.players[1].IsAI());
		Assert.True(Player.me.HasResearchedTech(TechID.MINING_1));
		Assert.Equal((TechID.MINING_1, 0), (Player.me.researchStatEntries.Single().techId, Player.me.researchStatEntries.Single().completeResearchTick));
		FloorTile loadedTile = loaded.floorData.GetFloorTile(new FloorIntVector2(2, 3));
		Assert.Equal(4, loadedTile.layers[0].heights[5]);
		Building building = loaded.GetEntityByUId<Building>(workshop.uid);
		Assert.Equal(BuildingID.Workshop, building.typeId);
		Assert.True(building.IsUnderConstruction());
		Assert.Same(loadedTile.layers[0], building.occupierData.mainBaseLayer);
		Assert.Equal(new[] { building }, Player.me.buildingsDict[BuildingID.Workshop]);
		Headquarters headquarters = Player.me.headquarters;
		// The headquarters keeps its uid and its place at (5,5), and the layer it stands on points
		// back at it.
		Assert.Equal((me.headquarters.uid, new FloorIntVector2(5, 5)), (headquarters.uid, headquarters.occupierData.mainBaseLayer.coord));
		Assert.Same(headquarters, headquarters.occupierData.mainBaseLayer.occupier);
		// Building order is kept: the headquarters first, then the workshop added later.
		Assert.Equal(new Building[] { headquarters, building }, Player.me.buildings);
		Assert.Empty(Player.me.buildingsDict[BuildingID.Space_Port]);
		Assert.Equal(2, loaded.floorData.landMasses.Count);
		// The periodic steps keep the game's beat after the load: the win is found at the 12th second.
		Player.me.buildingsDict[BuildingID.Monument_Small].Add(new Building { typeId = BuildingID.Monument_Small });
		// Worked number: the load left the tick at 678, and 42 more frames reach 720, the 12th
		// second at 60 ticks a second, where the periodic check finds the monument and records the
		// win.
		StandIn.Frames(42);
		Assert.Equal(720, Player.me.gameCompleteData.gameCompleteTick);
	}

	[Fact]
	public void J25_HostedGame_TeamsAndRoomSettingsComeBackFromTheSave()
	{
		TestScene.Build();
		ScenarioGame scenario = CoreScenario();
		// Both scenario players move into one team and the player list is emptied, so every player
		// of the loaded game must come from the team.
		scenario.scenarioData.teams.Add(new ScenarioTeam { players = { scenario.scenarioData.players[0], scenario.scenarioData.players[1] } });
		scenario.scenarioData.players.Clear();
		// Passing true here makes the game hosted; the save is loaded straight away without
		// leaving first.
		CoreManager.instance.PlayScenario(scenario, ScenarioDifficulty.NORMAL, true, null, 0);
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j25_teams");

		CoreManager.instance.LoadGame("j25_teams");
		Team team = Game.instance.playerManager.teams.Single();
		Assert.Equal(Game.instance.playerManager.players, team.players);
		Assert.Same(team, Player.me.team);
		// A hosted game comes back with its room's settings: its name on the mission info, its groups.
		GameUI.instance.infoPanelUI.Activate();
		Assert.Equal("First Landing", GameUI.instance.infoPanelUI.multiplayerScenarioNameLbl.text);
		// Same, not equal: the victory data must hold the very list kept in the multiplayer
		// settings.
		Assert.Same(Game.instance.multiplayerGameSettings.victoryConditionGroups, Game.instance.victoryData.victoryConditionGroups);
	}

	[Fact]
	public void J25_RandomGameWithMods_LoadsWithItsMapSettingsWhenItsModsAreHere()
	{
		// Resets the workshop fixture and adds one local mod, "alpha", which the game lists as
		// "Local_alpha".
		WorkshopFixture.Reset();
		WorkshopFixture.LocalMod("alpha", "Alpha");
		TestScene.Build();
		CoreManager.instance.PlayRandomGame(new MapGenerationSettings { seed = 9, sizeType = (MapGenerationSettings.SizeType)1 }, null, false, new List<string> { "Local_alpha" });
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j25_mods");

		CoreManager.instance.LoadGame("j25_mods");
		Assert.True(CoreManager.instance.IsInGame());
		Assert.Equal("Local_alpha", Game.instance.activeModInstances.Single().id);
		GameUI.instance.infoPanelUI.Activate();
		// Size type 1 shows as "Medium (32 x 32)", and the seed shows as "9".
		Assert.Equal(("9", "Medium (32 x 32)"), (GameUI.instance.infoPanelUI.randomSeedLbl.text, GameUI.instance.infoPanelUI.randomSizeLbl.text));

		// A mod that is not present is added to the saved list; loading that save queues both mod
		// ids and stops, leaving no players, no floor data and the main menu open.
		Game.instance.activeModInstances.Add(new ModInstance { id = "mod_a" });
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j25_mods");
		CoreManager.instance.LoadGame("j25_mods");
		Assert.Equal(new[] { "Local_alpha", "mod_a" }, CoreManager.instance.queuedChangedModInstances.Select(mod => mod.id));
		Assert.Empty(Game.instance.playerManager.players);
		Assert.Null(Game.instance.floorData);
		Assert.False(CoreManager.instance.IsInGame());
		Assert.IsType<MainMenuWindow>(WindowManager.instance.currentWindow);
	}

	[Fact]
	public void J26_LoadAndReplayCommands()
	{
		TestScene.Build();
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.TUTORIAL_1), ScenarioDifficulty.NORMAL, false, null, 0);
		var saves = ResourceSingleton<SaveGameManager>.Instance;
		saves.SaveGame("j26");
		// Replays the fresh save with true and checks that a game runs.
		CoreManager.instance.ReplayGame("j26", true);
		Assert.True(CoreManager.instance.IsInGame());
		// The tick is set to 5 and a rename recorded before "j26" is overwritten, so the save now
		// holds both the name "Later" and a command at tick 5.
		Game.instance.gameTick = 5;
		Assert.True(Game.instance.RecordUserCommand(new ChangeColonyNameUserCommand("Later"), Player.me));
		saves.SaveGame("j26");
		CoreManager.instance.LeaveGame();

		// A command given at the save's own tick, after the save, is replayed too.
		var replayed = new ChangeColonyNameUserCommand("Replayed") { timestamp = 5, playerId = 0 };
		var game = new Game();
		// The coroutine loads the save and marks the extra command as a replay; the loaded state
		// already carries "Later", and the command stamped at tick 5 has not yet run.
		CoreManager.instance.StartCoroutine(game.LoadSaveGameAndReplayCo2(saves.LoadSaveGame("j26"), new List<UserCommand> { replayed }));
		Assert.Equal(Game.PlaybackMode.REPLAY, game.playbackMode);
		Assert.True(replayed.isReplay);
		Assert.Equal("Later", Player.me.colonyName);
		// The core mode is set by hand before the frame, and that frame applies the replayed
		// command.
		CoreManager.instance.mode = CoreManager.Mode.GAME;
		StandIn.Frame();
		Assert.Equal("Replayed", Player.me.colonyName);

		CoreManager.instance.LeaveGame();
		// Replaying "j26" again starts with no colony name, and the rename recorded at tick 5 is
		// applied within six frames.
		CoreManager.instance.ReplayGame("j26", true);
		Assert.True(CoreManager.instance.IsInGame());
		Assert.Null(Player.me.colonyName);
		// The tutorial's segments and the island come back from the earlier save.
		Assert.Equal((7, 1), (Game.instance.tutorialManager2.segments.Count, Game.instance.floorData.landMasses.Count));
		StandIn.Frames(6);
		Assert.Equal("Later", Player.me.colonyName);
	}

	[Fact]
	public void J27_LeaveGame_ClearsGameAndUI()
	{
		TestScene.Build();
		PlayCoreScenario();
		int heard = 0;
		var listener = new GameObject("listener").AddComponent<Listener>();
		// Counts every "meTreeCountChanged" event that reaches the listener; the count must stay 0
		// after leaving.
		listener.Listen("meTreeCountChanged", () => heard++);
		GameUI.instance.colonyStatsPanelUI.Activate();
		GameUI.instance.mapOverviewPanelUI.Activate();

		// Leaving clears Game.instance and Player.me, hides the game UI and returns to the main
		// menu window.
		CoreManager.instance.LeaveGame();
		GameEventAggregator.Emit("meTreeCountChanged");
		Assert.Equal(0, heard);
		Assert.Null(Game.instance);
		Assert.Null(Player.me);
		Assert.False(GameUI.instance.gameObject.activeSelf);
		Assert.False(CoreManager.instance.IsInGame());
		Assert.IsType<MainMenuWindow>(WindowManager.instance.currentWindow);

		// The panels open when the player left are closed in the next game.
		PlayCoreScenario();
		Assert.False(GameUI.instance.colonyStatsPanelUI.gameObject.activeSelf);
		Assert.False(GameUI.instance.mapOverviewPanelUI.gameObject.activeSelf);
		// The camera must be enabled again in the new game.
		Assert.True(CameraManager.instance.cam.enabled);
	}
}

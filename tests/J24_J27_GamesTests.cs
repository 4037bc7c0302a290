using System.Collections.Generic;
using System.Linq;
using MiroRix.UI;
using UnityEngine;
using Xunit;

public class J24_J27_GamesTests
{
	class Listener : MonoBehaviour
	{
	}

	static ScenarioGame CoreScenario()
	{
		return ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B);
	}

	static void PlayCoreScenario()
	{
		CoreManager.instance.PlayScenario(CoreScenario(), ScenarioDifficulty.NORMAL, false, null, 0);
	}

	[Fact]
	public void J24_StartRandomGameScenarioAndTestSandbox()
	{
		TestScene.Build();
		var settings = new MapGenerationSettings { seed = 5, tickLimit = 3000, playerSpecs = { new MapGenerationSettings.PlayerSpec() } };
		settings.victoryConditions.Add(new ScenarioVictoryCashMoneyBalanceInfo { targetAmount = 900f });
		CoreManager.instance.PlayRandomGame(settings, "frontier_x", false, new List<string> { "mod_a" });

		Game game = Game.instance;
		Assert.Equal(Game.Mode.CORE, game.mode);
		Assert.Equal((24, 24), (game.floorData.width, game.floorData.height));
		Assert.Equal(settings.GenerateTerrain().rows, ScenarioTerrainData.FromFloor(game.floorData).rows);
		Assert.Contains(game.floorData.tiles, tile => tile.layers[0].type == FloorTileLayer.Type.LAND);
		Assert.Contains(game.floorData.tiles, tile => tile.layers[0].type == FloorTileLayer.Type.WATER);
		Assert.Same(game.playerManager.players[0], Player.me);
		Assert.True(game.playerManager.players[1].IsAI());
		Assert.Equal(900f, ((ScenarioVictoryCashMoneyBalanceInfo)game.victoryData.victoryConditions.Single()).targetAmount);
		Assert.Equal((3000, "frontier_x", "mod_a"), (game.gameTickLimit, game.activeFrontierId, game.activeModIds.Single()));
		Assert.True(CoreManager.instance.IsInGame());
		Assert.True(GameUI.instance.gameObject.activeSelf);
		Assert.Null(WindowManager.instance.currentWindow);

		PlayCoreScenario();
		Assert.NotSame(game, Game.instance);
		Assert.Equal(2, Game.instance.playerManager.players.Count);
		var monument = Assert.IsType<ScenarioVictoryConstructBuildingsInfo>(Game.instance.victoryData.victoryConditions.Single());
		Assert.Equal(BuildingID.Monument_Small, monument.buildingTypeId);
		Assert.Equal(12, Game.instance.floorData.width);

		ResourceSingleton<ScenarioManager>.Instance.SaveUserScenario(CoreScenario(), "_last_tested");
		CoreManager.instance.PlayTestSandbox("_last_tested", ScenarioGame.Type.User, ScenarioDifficulty.NORMAL, new SandboxGameSettings { marketSetting = GameSettingMarket.ON });
		Assert.True(Game.instance.isScenarioTest && Game.instance.isMarketEnabled);
		CoreManager.instance.ReturnFromTestScenario();
		Assert.Equal(Game.Mode.EDITOR, Game.instance.mode);
		Assert.True(CoreManager.instance.IsInScenarioEditor());
		Assert.Equal("First Landing", Game.instance.editorCurrentScenarioGame.title);
	}

	[Fact]
	public void J25_SaveAndLoad_StateComesBack()
	{
		TestScene.Build();
		PlayCoreScenario();
		Game game = Game.instance;
		Player me = Player.me;
		Player rival = game.playerManager.players[1];
		Assert.True(game.RecordUserCommand(new ChangeColonyNameUserCommand("New Haven"), me));
		rival.colonyName = "Rivalton";
		me.cashMoneyData.AddAmount(321f);
		rival.traderData.traderReputation = (TraderReputation)2;
		me.researchedTechHash.Add(TechID.MINING_1);
		FloorTile tile = game.floorData.GetFloorTile(new FloorIntVector2(3, 3));
		tile.owner = me;
		tile.layers[0].heights[5] = 4;
		var workshop = new Building { typeId = BuildingID.Workshop, constructionData = new BuildingConstructionData() };
		workshop.occupierData.mainBaseLayer = tile.layers[0];
		game.AddEntity(workshop);
		me.buildings.Add(workshop);
		game.isMarketEnabled = true;
		game.gameTick = 77;
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j25");

		CoreManager.instance.LeaveGame();
		SaveGame saveGame = ResourceSingleton<SaveGameManager>.Instance.LoadSaveGame("j25");
		var loaded = new Game();
		CoreManager.instance.StartCoroutine(loaded.LoadSaveGameCo(saveGame, false));

		Assert.Same(loaded, Game.instance);
		Assert.Equal(77, loaded.gameTick);
		Assert.True(loaded.isMarketEnabled);
		Assert.Equal(ScenarioID.SCENARIO_B, loaded.scenarioData.scenarioId);
		Assert.IsType<ScenarioVictoryConstructBuildingsInfo>(loaded.victoryData.victoryConditions.Single());
		Assert.Equal(new[] { "New Haven", "Rivalton" }, loaded.playerManager.players.Select(p => p.colonyName));
		Assert.Equal(321f, Player.me.cashMoneyData.GetAmount());
		Assert.Equal((TraderReputation)2, loaded.playerManager.players[1].traderData.traderReputation);
		Assert.True(Player.me.HasResearchedTech(TechID.MINING_1));
		FloorTile loadedTile = loaded.floorData.GetFloorTile(new FloorIntVector2(3, 3));
		Assert.Same(Player.me, loadedTile.owner);
		Assert.Equal(4, loadedTile.layers[0].heights[5]);
		Building building = loaded.GetEntityByUId<Building>(workshop.uid);
		Assert.Equal(BuildingID.Workshop, building.typeId);
		Assert.True(building.IsUnderConstruction());
		Assert.Same(loadedTile.layers[0], building.occupierData.mainBaseLayer);
		Assert.Equal(new[] { building }, Player.me.buildingsDict[BuildingID.Workshop]);
		Assert.Equal(2, loaded.floorData.landMasses.Count);
	}

	[Fact]
	public void J25_SaveWithOtherMods_StopsBeforeLoading()
	{
		TestScene.Build();
		PlayCoreScenario();
		Game.instance.activeModInstances.Add(new ModInstance { id = "mod_a" });
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j25_mods");
		CoreManager.instance.LeaveGame();

		SaveGame saveGame = ResourceSingleton<SaveGameManager>.Instance.LoadSaveGame("j25_mods");
		var loaded = new Game();
		CoreManager.instance.StartCoroutine(loaded.LoadSaveGameCo(saveGame, false));
		Assert.Equal("mod_a", CoreManager.instance.queuedChangedModInstances.Single().id);
		Assert.Empty(loaded.playerManager.players);
		Assert.Null(loaded.floorData);
	}

	[Fact]
	public void J26_LoadAndReplayCommands()
	{
		TestScene.Build();
		PlayCoreScenario();
		var saves = ResourceSingleton<SaveGameManager>.Instance;
		saves.SaveGame("j26");
		Game.instance.gameTick = 5;
		Assert.True(Game.instance.RecordUserCommand(new ChangeColonyNameUserCommand("Later"), Player.me));
		saves.SaveGame("j26");
		CoreManager.instance.LeaveGame();

		var replayed = new ChangeColonyNameUserCommand("Replayed") { timestamp = 7, playerId = 0 };
		var game = new Game();
		CoreManager.instance.StartCoroutine(game.LoadSaveGameAndReplayCo2(saves.LoadSaveGame("j26"), new List<UserCommand> { replayed }));
		Assert.Equal(Game.PlaybackMode.REPLAY, game.playbackMode);
		Assert.True(replayed.isReplay);
		Assert.Equal("Later", Player.me.colonyName);
		CoreManager.instance.mode = CoreManager.Mode.GAME;
		StandIn.Frames(2);
		Assert.Equal("Replayed", Player.me.colonyName);

		game = new Game();
		CoreManager.instance.StartCoroutine(game.LoadSaveGameAndReplayCo(saves.LoadSaveGame("j26"), true));
		Assert.Null(Player.me.colonyName);
		StandIn.Frames(5);
		Assert.Equal("Later", Player.me.colonyName);
	}

	[Fact]
	public void J27_LeaveGame_ClearsGameAndUI()
	{
		TestScene.Build();
		PlayCoreScenario();
		int heard = 0;
		var listener = new GameObject("listener").AddComponent<Listener>();
		listener.Listen("meTreeCountChanged", () => heard++);

		CoreManager.instance.LeaveGame();
		GameEventAggregator.Emit("meTreeCountChanged");
		Assert.Equal(0, heard);
		Assert.Null(Game.instance);
		Assert.Null(Player.me);
		Assert.False(GameUI.instance.gameObject.activeSelf);
		Assert.False(CoreManager.instance.IsInGame());
		Assert.IsType<MainMenuWindow>(WindowManager.instance.currentWindow);
	}
}

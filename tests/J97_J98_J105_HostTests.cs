/*
 * Covers hosting a multiplayer game: choosing its map, the host menu's preset rows, and the debug,
 * chat and mod-row panels. J97 always opens the choose-scenario window on
 * ProjectRomeUser.me.multiplayerGameSettings, so every click writes into that one shared settings
 * object, and the test reads it back after each step. The filter toggles change which row type is
 * listed under resolutionRowHolder. Matches are then started straight from the filled settings
 * with CoreManager.PlayMultiplayerGame to check what the game receives.
 */
using System.IO;
using System.Linq;
using MiroRix.Network;
using MiroRix.UI;
using UnityEngine;
using Xunit;

public class J97_J98_J105_HostTests
{
	/// <summary>
	/// Passes the user's settings object itself, so whatever the window writes can be read through
	/// settings in the test.
	/// </summary>
	static HostMultiplayerChooseScenarioWindow Choose()
	{
		var window = WindowManager.instance.OpenWindow<HostMultiplayerChooseScenarioWindow>(new HostMultiplayerChooseScenarioWindowParams { multiplayerGameSettings = ProjectRomeUser.me.multiplayerGameSettings });
		StandIn.Frames(3);
		return window;
	}

	/// <summary>
	/// Finds every T anywhere under resolutionRowHolder. Official and campaign rows are
	/// PlaySandboxChooseScenarioRowUI, while user rows are HostMultiplayerChooseScenarioRowUI, so
	/// one type can be empty while the other is listed.
	/// </summary>
	static T[] Rows<T>(HostMultiplayerChooseScenarioWindow window) where T : Component
	{
		return window.resolutionRowHolder.GetComponentsInChildren<T>();
	}

	[Fact]
	public void J97_FiltersListTheirMapsAndChoosingOneFillsTheSettingsAndOpensTheHostWindow()
	{
		TestScene.Build();
		var scenarios = ResourceSingleton<ScenarioManager>.Instance;
		// Saves SCENARIO_B as a user map named my_map, which the user filter lists as First
		// Landing (my_map) with two players.
		scenarios.SaveUserScenario(scenarios.GetCoreScenario(ScenarioID.SCENARIO_B), "my_map");
		var settings = ProjectRomeUser.me.multiplayerGameSettings;
		var window = Choose();
		// The default filter lists only the official Twin Shores, and the campaign filter lists
		// only First Landing.
		Assert.Equal(new[] { "Twin Shores" }, Rows<PlaySandboxChooseScenarioRowUI>(window).Select(row => row.titleLbl.text));
		window.OnToggleFilterCampaign(true);
		Assert.Equal(new[] { "First Landing" }, Rows<PlaySandboxChooseScenarioRowUI>(window).Select(row => row.titleLbl.text));
		window.OnToggleFilterUser(true);
		var userRow = Rows<HostMultiplayerChooseScenarioRowUI>(window).Single(row => row.titleLbl.text == "First Landing (my_map)");
		Assert.Equal("2 players", userRow.playerCountLbl.text);
		Assert.Empty(Rows<PlaySandboxChooseScenarioRowUI>(window));

		// Choosing the user row fills the shared settings with the User type, the file, the name,
		// fog off, two player slots and the map's single build condition. It then opens the host
		// window and writes my_map into user.json.
		userRow.Click();
		Assert.Equal((ScenarioGame.Type.User, "my_map", "First Landing", GameSettingFogOfWar.OFF, 2), (settings.scenarioGameType, settings.scenarioFilename, settings.scenarioName, settings.fogOfWar, settings.playerSpecs.Count));
		Assert.IsType<ScenarioVictoryConstructBuildingsInfo>(settings.victoryConditionGroups.Single().victoryConditionInfos.Single());
		Assert.IsType<HostMultiplayerWindow>(WindowManager.instance.currentWindow);
		Assert.Contains("my_map", File.ReadAllText(Path.Combine(Application.persistentDataPath, "user.json")));

		// Reopened, the window still has the user filter on. Choosing the only official row
		// switches the settings to SCENARIO_L with fog on and one condition group.
		window = Choose();
		Assert.True(window.userMapsTgl.isOn);
		window.OnToggleFilterOfficial(true);
		Rows<PlaySandboxChooseScenarioRowUI>(window).Single().Click();
		Assert.Equal((ScenarioID.SCENARIO_L, ScenarioGame.Type.Core_Multiplayer, "Twin Shores", GameSettingFogOfWar.ON), (settings.scenarioId, settings.scenarioGameType, settings.scenarioName, settings.fogOfWar));
		Assert.Single(settings.victoryConditionGroups);

		// Player slots are cleared before the random filter, so the count starts at 2 with
		// decrease disabled. Six increases reach 8, which disables increase and leaves eight slots
		// in the settings.
		settings.playerSpecs.Clear();
		window = Choose();
		window.OnToggleFilterRandom(true);
		Assert.Equal(("2", false), (window.randomPvpPlayerCountLbl.text, window.randomDecreasePvPPlayerCountBtn.interactable));
		for (int i = 0; i < 6; i++) window.ClickIncreasePvPPlayerCount();
		Assert.Equal(("8", false, 8), (window.randomPvpPlayerCountLbl.text, window.randomIncreasePvPPlayerCountBtn.interactable, settings.playerSpecs.Count));
		// Confirmed again, the random map still has a slot per player.
		window.randomGamePanelUI.ClickConfirm();
		Choose().randomGamePanelUI.ClickConfirm();
		Assert.Equal(8, ProjectRomeUser.me.mapGenerationSettings.playerSpecs.Count);
		window = Choose();
		// In team mode, three increases take the team count from 1 to 4, where increase is
		// disabled, and one increase takes players per team from 2 to 3. The team specs replace
		// the flat player slots, which drop to 0.
		window.OnToggleTeamModeTeam(true);
		for (int i = 0; i < 3; i++) window.ClickIncreaseTeamCount();
		window.ClickIncreaseTeamPlayerCount();
		Assert.Equal(("4", false, "3"), (window.randomTeamCountLbl.text, window.randomIncreaseTeamCountBtn.interactable, window.randomTeamPlayerCountLbl.text));
		Assert.Equal((4, 3, 0), (settings.teamSpecs.Count, settings.teamSpecs[3].playerSpecs.Count, settings.playerSpecs.Count));
		// Confirming marks the game as Random and shares the user's map generation settings object
		// rather than a copy of it.
		window.randomGamePanelUI.ClickConfirm();
		Assert.Equal(ScenarioGame.Type.Random, settings.scenarioGameType);
		Assert.Same(ProjectRomeUser.me.mapGenerationSettings, settings.mapGenerationSettings);
		Assert.IsType<HostMultiplayerWindow>(WindowManager.instance.currentWindow);

		// The room's match: its teams of players.
		CoreManager.instance.PlayMultiplayerGame(settings);
		// Four teams of three give twelve players, and the local player is on a team of three.
		Assert.Equal((12, 4, 3), (Game.instance.playerManager.players.Count, Game.instance.playerManager.teams.Count, Player.me.team.players.Count));
		// A hosted map plays with the room's mods, as a random one does.
		settings.scenarioGameType = ScenarioGame.Type.Core_Multiplayer;
		settings.modIds.Add(WorkshopFixture.LocalMod("alpha", "Alpha").GetUniqueId());
		CoreManager.instance.PlayMultiplayerGame(settings);
		// Mod ids are cleared right after the call, so the local mod does not stay in the shared
		// settings.
		settings.modIds.Clear();
		Assert.Equal(new[] { "Local_alpha" }, Game.instance.activeModIds);

		// A row used for a core map, then for a Workshop map not yet on disk, passes no file for it.
		var pool = ResourceSingleton<AssetPoolManager>.Instance;
		var row = pool.Get<HostMultiplayerChooseScenarioRowUI>();
		row.Init(ScenarioID.SCENARIO_L, "twin_shores");
		row.Activate(null);
		// ResetItem returns the row to the pool and the next Get hands back the same object, so
		// the row keeps its earlier core-map setup when it is given Workshop details.
		pool.ResetItem(row);
		Assert.Same(row, pool.Get<HostMultiplayerChooseScenarioRowUI>());
		row.Init(new Steamworks.SteamUGCDetails_t { m_nPublishedFileId = new Steamworks.PublishedFileId_t(9701), m_rgchTitle = "Reefs" });
		string chosenFile = "none";
		row.onSelectWorkshopItem += (details, filename) => chosenFile = filename;
		row.Click();
		// chosenFile starts as none, so the Null check proves the handler ran and received null.
		Assert.Null(chosenFile);
	}

	[Fact]
	public void J98_HostMenuListsTheShippedPresets_ARowHostsItsGame_CustomGameOpensTheHostWindow()
	{
		TestScene.Build();
		Servers.Lobby.instance.rooms.Clear();
		HostMultiplayerMenuWindow window = null;
		// The public and private menus list the same two presets, and the loop leaves the private
		// window open for the rest of the test.
		foreach (bool isPrivate in new[] { false, true })
		{
			window = WindowManager.instance.OpenWindow<HostMultiplayerMenuWindow>(new HostMultiplayerMenuWindow.Params { isPrivate = isPrivate });
			StandIn.Frames(3);
			Assert.Equal(new[] { "Twin Shores Duel", "Random Cash Race" }, window.rowHolderTfm.GetComponentsInChildren<PlayMultiplayerCompetitiveWindowRowUI>().Select(row => row.titleLbl.text));
		}
		Assert.Equal("Host a private game", window.titleLbl.text);

		// A random map is hosted without an upload: a private room of the preset with four slots.
		window.rowHolderTfm.GetComponentsInChildren<PlayMultiplayerCompetitiveWindowRowUI>()[1].Click();
		// After ten frames, the single lobby room exists. Its Settings property is base64 of the
		// serialised settings and is read back from offset 0.
		StandIn.Frames(10);
		var room = Servers.Lobby.instance.rooms.Single();
		var roomSettings = new MultiplayerGameSettings();
		roomSettings.Deserialise(System.Convert.FromBase64String(room.properties["Settings"]), 0);
		Assert.Equal(("Random Cash Race", false, 4, true), (room.properties["ScenarioName"], room.isVisible, roomSettings.playerSpecs.Count, roomSettings.isPrivateGame));
		Assert.IsType<ScenarioVictoryCashMoneyBalanceInfo>(roomSettings.victoryConditionGroups.Single().victoryConditionInfos.Single());
		Assert.IsType<PlayMultiplayerRoomWindow>(WindowManager.instance.currentWindow);
		// The preset's own gameId stays null after hosting.
		Assert.Null(ResourceSingleton<MultiplayerManager>.Instance.competitiveMultiplayerPresets[1].gameId);

		window = WindowManager.instance.OpenWindow<HostMultiplayerMenuWindow>(new HostMultiplayerMenuWindow.Params { isPrivate = false });
		window.ClickHostCustomGame();
		Assert.IsType<HostMultiplayerWindow>(WindowManager.instance.currentWindow);

		// The room's match: the room's map and a player per slot.
		CoreManager.instance.PlayMultiplayerGame(roomSettings);
		// There is one player per slot, and the floor width equals the size the map generation
		// settings report.
		Assert.Equal((4, 32, 32), (Game.instance.playerManager.players.Count, Game.instance.mapGenerationSettings.GetSize(), Game.instance.floorData.width));
	}

	[Fact]
	public void J105_DebugPanelHostsAndDisconnectsChatPanelSwitchesGroupsModRowShowsItsSource()
	{
		TestScene.Build();
		var debugPanel = new GameObject("MultiplayerPanel").AddComponent<MultiplayerPanel>().debugPanel;
		// Hosting from the debug panel connects and creates a hidden room whose players entry 1 is
		// the local user's name. Disconnecting drops the connection.
		debugPanel.ClickStartHost();
		StandIn.Frames(3);
		Assert.True(GameNetworkManager.instance.IsConnected());
		Assert.Contains(Servers.Lobby.instance.rooms, room => room.players[1] == ProjectRomeUser.me.name && !room.isVisible);
		debugPanel.ClickDisconnect();
		Assert.False(GameNetworkManager.instance.IsConnected());

		// The chat panel starts unconnected, and its enable and disable buttons swap which of the
		// two groups is active.
		var chat = new GameObject("BetaChatPanel").AddComponent<BetaChatPanel>();
		Assert.Equal((true, false), (chat.unconnectedGrp.activeSelf, chat.connectedGrp.activeSelf));
		chat.enableBtn.onClick.Invoke();
		Assert.Equal((false, true), (chat.unconnectedGrp.activeSelf, chat.connectedGrp.activeSelf));
		chat.disableBtn.onClick.Invoke();
		Assert.Equal((true, false), (chat.unconnectedGrp.activeSelf, chat.connectedGrp.activeSelf));

		var mod = new ModEntry("1", ModEntry.Type.Local, TestScene.DataPath) { metaData = new ModMetaData { title = "Rivers" } };
		var modRow = ResourceSingleton<AssetPoolManager>.Instance.Get<HostMultiplayerActiveModRowUI>();
		// The row shows the source passed to Init, not the entry's own Local type, so this entry
		// lights the workshop group.
		modRow.Init(mod, ModEntry.Type.Workshop);
		Assert.Equal(("Rivers", true, false), (modRow.titleTxt.text, modRow.workshopGrp.activeSelf, modRow.localGrp.activeSelf));
	}
}

/*
 * Checks the host upload windows against a local GameServer and the in-process Lobby. Opening
 * HostMultiplayerUploadingWindow or its save-game variant posts the game to multiplayer/ plus its
 * game id, creates a lobby room named by that id, and moves on to a room window. A stopped server
 * or a clashing room ends instead in an alert or an error label. Start builds the scene, clears
 * the lobby rooms and points serverBaseUrl at the new server, and each test stops the server in
 * finally. Every window gets ten frames before its results are read.
 */
using System;
using System.IO;
using System.Linq;
using MiroRix.Network;
using MiroRix.UI;
using Servers;
using UnityEngine;
using Xunit;

public class J99_J100_UploadTests
{
	static GameServer Start()
	{
		TestScene.Build();
		Lobby.instance.rooms.Clear();
		var server = new GameServer().Start();
		ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl = server.baseUrl;
		return server;
	}

	/// <summary>
	/// Builds core multiplayer settings for Twin Rivers on SCENARIO_B. The given player specs are
	/// copied into a new list.
	/// </summary>
	static MultiplayerGameSettings Settings(string gameId, params MultiplayerPlayerSpec[] players)
	{
		return new MultiplayerGameSettings { gameId = gameId, scenarioName = "Twin Rivers", scenarioId = ScenarioID.SCENARIO_B, scenarioGameType = ScenarioGame.Type.Core_Multiplayer, playerSpecs = new System.Collections.Generic.List<MultiplayerPlayerSpec>(players) };
	}

	/// <summary>
	/// Returns the first T under the window manager, or null when none is open, so NotNull checks
	/// that such a window exists.
	/// </summary>
	static T Top<T>() where T : Component
	{
		return WindowManager.instance.GetComponentInChildren<T>();
	}

	[Fact]
	public void J99_UploadNewGame_HostsRoomWithSettings_FailureAlerts()
	{
		GameServer server = Start();
		try
		{
			MultiplayerGameSettings settings = Settings("g99", new MultiplayerPlayerSpec(), new MultiplayerPlayerSpec());
			// One build condition, two Monument_Small at LEVEL_2, lets the round trip through the
			// room's Settings property be checked field by field.
			settings.victoryConditionGroups.Add(new ScenarioVictoryConditionGroup { victoryConditionInfos = { new ScenarioVictoryConstructBuildingsInfo { buildingTypeId = BuildingID.Monument_Small, buildingAge = Age.LEVEL_2, amount = 2 } } });
			var window = WindowManager.instance.OpenWindow<HostMultiplayerUploadingWindow>(new HostMultiplayerUploadingWindowParams { multiplayerGameSettings = settings });
			StandIn.Frames(10);

			// A full progress fill and a post body carrying the game id show the upload finished
			// before the room was made.
			Assert.Equal(1f, window.progressImg.fillAmount);
			Assert.Contains("\"gameId\":\"g99\"", server.Posted("multiplayer/g99")[0]);
			Room room = Lobby.instance.rooms.Find(r => r.name == "g99");
			Assert.Equal(("g99", "Twin Rivers", "Player", "1700", "1.7.0", "us", true), (room.properties["GameID"], room.properties["ScenarioName"], room.properties["Host"], room.properties["BV"], room.properties["V"], room.region, room.isVisible));
			// Read as a joining player's fresh process reads it: no save has been loaded there.
			SaveGameManager.currentDeserialiseBundleVersion = 0;
			var roomSettings = new MultiplayerGameSettings();
			roomSettings.Deserialise(Convert.FromBase64String(room.properties["Settings"]), 0);
			var condition = (ScenarioVictoryConstructBuildingsInfo)roomSettings.victoryConditionGroups.Single().victoryConditionInfos.Single();
			Assert.Equal((BuildingID.Monument_Small, Age.LEVEL_2, 2), (condition.buildingTypeId, condition.buildingAge, condition.amount));
			// After deserialising, the host's slot has actor number 1 with isHost set, while the
			// second slot keeps -1.
			Assert.Equal(("g99", "us", 1, true, -1), (roomSettings.gameId, roomSettings.serverRegion, roomSettings.playerSpecs[0].actorNumber, roomSettings.playerSpecs[0].isHost, roomSettings.playerSpecs[1].actorNumber));
			Assert.Equal(ScenarioID.SCENARIO_B, roomSettings.scenarioId);
			Assert.NotNull(Top<PlayMultiplayerRoomWindow>());
			// A team game's room has a slot per team player.
			var teams = Settings("g99t");
			teams.teamSpecs.Add(new MultiplayerTeamSpec { playerSpecs = { new MultiplayerPlayerSpec(), new MultiplayerPlayerSpec(), new MultiplayerPlayerSpec() } });
			WindowManager.instance.OpenWindow<HostMultiplayerUploadingWindow>(new HostMultiplayerUploadingWindowParams { multiplayerGameSettings = teams });
			StandIn.Frames(10);
			// The three players of the one team give maxPlayers 3, since there are no flat player
			// specs.
			Assert.Equal(3, Lobby.instance.rooms.Find(r => r.name == "g99t").maxPlayers);

			// With the server stopped, the upload fails, an alert starting with Upload failed
			// appears, and no room g99b is created.
			server.Stop();
			WindowManager.instance.OpenWindow<HostMultiplayerUploadingWindow>(new HostMultiplayerUploadingWindowParams { multiplayerGameSettings = Settings("g99b", new MultiplayerPlayerSpec()) });
			StandIn.Frames(10);
			Assert.StartsWith("Upload failed", Top<AlertWindow>().messageLbl.text);
			Assert.DoesNotContain(Lobby.instance.rooms, r => r.name == "g99b");
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void J100_HostFromSave_LocalPlayerHosts_LiveReuploadContinues_HostFailureShown()
	{
		GameServer server = Start();
		try
		{
			string save = Path.Combine(TestScene.DataPath, "j100.save");
			Directory.CreateDirectory(TestScene.DataPath);
			// The save bytes 1, 2, 3 show up base64-encoded as AQID in the posted body.
			File.WriteAllBytes(save, new byte[] { 1, 2, 3 });
			var settings = Settings("g100", new MultiplayerPlayerSpec { isAI = true, actorNumber = 4 }, new MultiplayerPlayerSpec { lastPlayerName = "Player", actorNumber = 7 });
			WindowManager.instance.OpenWindow<HostMultiplayerUploadingSaveGameWindow>(new HostMultiplayerUploadingSaveGameWindowParams { filePath = save, multiplayerGameSettings = settings });
			StandIn.Frames(10);

			Assert.Contains("\"saveGame\":\"AQID\"", server.Posted("multiplayer/g100")[0]);
			Room room = Lobby.instance.rooms.Find(r => r.name == "g100");
			// The AI slot's actor number becomes -1. The slot whose lastPlayerName is Player
			// becomes actor 1 and is the room's only player, and the two slots give maxPlayers 2.
			Assert.Equal(("g100", "Player", 1, 2), (room.properties["GameID"], room.players[1], room.players.Count, room.maxPlayers));
			Assert.Equal((-1, 1), (settings.playerSpecs[0].actorNumber, settings.playerSpecs[1].actorNumber));
			Assert.NotNull(Top<ContinueMultiplayerRoomWindow>());

			// A live re-upload posts a second time to g100 and still ends on the continue window.
			var live = WindowManager.instance.OpenWindow<HostMultiplayerUploadingSaveGameWindow>(new HostMultiplayerUploadingSaveGameWindowParams { isLiveGame = true, filePath = save, multiplayerGameSettings = settings });
			StandIn.Frames(10);
			Assert.Equal("Re-uploading the game", live.progressMessageLbl.text);
			Assert.Equal(2, server.Posted("multiplayer/g100").Count);
			Assert.NotNull(Top<ContinueMultiplayerRoomWindow>());

			// A room named g100 created directly in the lobby makes the next non-live host attempt
			// fail, shown in the window's error label rather than in an alert.
			Lobby.instance.CreateRoom("g100", "eu", 2, true, new System.Collections.Generic.Dictionary<string, string>(), "Someone");
			var failed = WindowManager.instance.OpenWindow<HostMultiplayerUploadingSaveGameWindow>(new HostMultiplayerUploadingSaveGameWindowParams { filePath = save, multiplayerGameSettings = settings });
			StandIn.Frames(10);
			Assert.True(failed.errorGrp.activeSelf);
			Assert.Equal("Unable to host game: A room named g100 already exists", failed.errorLbl.text);

			// A team game's room has a slot per team player.
			var teams = Settings("g100t");
			teams.teamSpecs.Add(new MultiplayerTeamSpec { playerSpecs = { new MultiplayerPlayerSpec(), new MultiplayerPlayerSpec(), new MultiplayerPlayerSpec() } });
			WindowManager.instance.OpenWindow<HostMultiplayerUploadingSaveGameWindow>(new HostMultiplayerUploadingSaveGameWindowParams { filePath = save, multiplayerGameSettings = teams });
			StandIn.Frames(10);
			Assert.Equal(3, Lobby.instance.rooms.Find(r => r.name == "g100t").maxPlayers);

			// A resync whose upload fails says so.
			server.Stop();
			WindowManager.instance.OpenWindow<HostMultiplayerUploadingSaveGameWindow>(new HostMultiplayerUploadingSaveGameWindowParams { isLiveGame = true, isResync = true, filePath = save, multiplayerGameSettings = settings });
			StandIn.Frames(10);
			Assert.StartsWith("Upload failed", Top<AlertWindow>().messageLbl.text);
		}
		finally
		{
			server.Stop();
		}
	}
}

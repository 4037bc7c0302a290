using System.IO;
using System.Linq;
using MiroRix.Network;
using MiroRix.UI;
using UnityEngine;
using Xunit;

public class J97_J98_J105_HostTests
{
	static HostMultiplayerChooseScenarioWindow Choose()
	{
		var window = WindowManager.instance.OpenWindow<HostMultiplayerChooseScenarioWindow>(new HostMultiplayerChooseScenarioWindowParams { multiplayerGameSettings = ProjectRomeUser.me.multiplayerGameSettings });
		StandIn.Frames(3);
		return window;
	}

	static T[] Rows<T>(HostMultiplayerChooseScenarioWindow window) where T : Component
	{
		return window.resolutionRowHolder.GetComponentsInChildren<T>();
	}

	[Fact]
	public void J97_FiltersListTheirMapsAndChoosingOneFillsTheSettingsAndOpensTheHostWindow()
	{
		TestScene.Build();
		var scenarios = ResourceSingleton<ScenarioManager>.Instance;
		scenarios.SaveUserScenario(scenarios.GetCoreScenario(ScenarioID.SCENARIO_B), "my_map");
		var settings = ProjectRomeUser.me.multiplayerGameSettings;
		var window = Choose();
		Assert.Equal(new[] { "Twin Shores" }, Rows<PlaySandboxChooseScenarioRowUI>(window).Select(row => row.titleLbl.text));
		window.OnToggleFilterCampaign(true);
		Assert.Equal(new[] { "First Landing" }, Rows<PlaySandboxChooseScenarioRowUI>(window).Select(row => row.titleLbl.text));
		window.OnToggleFilterUser(true);
		var userRow = Rows<HostMultiplayerChooseScenarioRowUI>(window).Single(row => row.titleLbl.text == "First Landing (my_map)");
		Assert.Equal("2 players", userRow.playerCountLbl.text);
		Assert.Empty(Rows<PlaySandboxChooseScenarioRowUI>(window));

		userRow.Click();
		Assert.Equal((ScenarioGame.Type.User, "my_map", "First Landing", GameSettingFogOfWar.OFF, 2), (settings.scenarioGameType, settings.scenarioFilename, settings.scenarioName, settings.fogOfWar, settings.playerSpecs.Count));
		Assert.IsType<ScenarioVictoryConstructBuildingsInfo>(settings.victoryConditionGroups.Single().victoryConditionInfos.Single());
		Assert.IsType<HostMultiplayerWindow>(WindowManager.instance.currentWindow);
		Assert.Contains("my_map", File.ReadAllText(Path.Combine(Application.persistentDataPath, "user.json")));

		window = Choose();
		Assert.True(window.userMapsTgl.isOn);
		window.OnToggleFilterOfficial(true);
		Rows<PlaySandboxChooseScenarioRowUI>(window).Single().Click();
		Assert.Equal((ScenarioID.SCENARIO_L, ScenarioGame.Type.Core_Multiplayer, "Twin Shores", GameSettingFogOfWar.ON), (settings.scenarioId, settings.scenarioGameType, settings.scenarioName, settings.fogOfWar));
		Assert.Single(settings.victoryConditionGroups);

		settings.playerSpecs.Clear();
		window = Choose();
		window.OnToggleFilterRandom(true);
		Assert.Equal(("2", false), (window.randomPvpPlayerCountLbl.text, window.randomDecreasePvPPlayerCountBtn.interactable));
		for (int i = 0; i < 6; i++) window.ClickIncreasePvPPlayerCount();
		Assert.Equal(("8", false, 8), (window.randomPvpPlayerCountLbl.text, window.randomIncreasePvPPlayerCountBtn.interactable, settings.playerSpecs.Count));
		window.OnToggleTeamModeTeam(true);
		for (int i = 0; i < 3; i++) window.ClickIncreaseTeamCount();
		window.ClickIncreaseTeamPlayerCount();
		Assert.Equal(("4", false, "3"), (window.randomTeamCountLbl.text, window.randomIncreaseTeamCountBtn.interactable, window.randomTeamPlayerCountLbl.text));
		Assert.Equal((4, 3, 0), (settings.teamSpecs.Count, settings.teamSpecs[3].playerSpecs.Count, settings.playerSpecs.Count));
		window.randomGamePanelUI.ClickConfirm();
		Assert.Equal(ScenarioGame.Type.Random, settings.scenarioGameType);
		Assert.Same(ProjectRomeUser.me.mapGenerationSettings, settings.mapGenerationSettings);
		Assert.IsType<HostMultiplayerWindow>(WindowManager.instance.currentWindow);
	}

	[Fact]
	public void J98_HostMenuListsARowPerPresetUnderItsTitleAndOpensACustomGame()
	{
		TestScene.Build();
		var presets = ResourceSingleton<MultiplayerManager>.Instance.competitiveMultiplayerPresets;
		presets.Clear();
		presets.Add(new MultiplayerGameSettings { scenarioName = "Duel" });
		presets.Add(new MultiplayerGameSettings { scenarioName = "Skirmish" });
		HostMultiplayerMenuWindow window = null;
		foreach (bool isPrivate in new[] { true, false })
		{
			window = WindowManager.instance.OpenWindow<HostMultiplayerMenuWindow>(new HostMultiplayerMenuWindow.Params { isPrivate = isPrivate });
			StandIn.Frames(3);
			Assert.Equal(new[] { "Duel", "Skirmish" }, window.rowHolderTfm.GetComponentsInChildren<PlayMultiplayerCompetitiveWindowRowUI>().Select(row => row.titleLbl.text));
		}
		Assert.Equal("Host a public game", window.titleLbl.text);
		window.ClickHostCustomGame();
		Assert.IsType<HostMultiplayerWindow>(WindowManager.instance.currentWindow);
	}

	[Fact]
	public void J105_DebugPanelHostsAndDisconnectsChatPanelSwitchesGroupsModRowShowsItsSource()
	{
		TestScene.Build();
		var debugPanel = new GameObject("MultiplayerPanel").AddComponent<MultiplayerPanel>().debugPanel;
		debugPanel.ClickStartHost();
		StandIn.Frames(3);
		Assert.True(GameNetworkManager.instance.IsConnected());
		Assert.Contains(Servers.Lobby.instance.rooms, room => room.players[1] == ProjectRomeUser.me.name && !room.isVisible);
		debugPanel.ClickDisconnect();
		Assert.False(GameNetworkManager.instance.IsConnected());

		var chat = new GameObject("BetaChatPanel").AddComponent<BetaChatPanel>();
		Assert.Equal((true, false), (chat.unconnectedGrp.activeSelf, chat.connectedGrp.activeSelf));
		chat.enableBtn.onClick.Invoke();
		Assert.Equal((false, true), (chat.unconnectedGrp.activeSelf, chat.connectedGrp.activeSelf));
		chat.disableBtn.onClick.Invoke();
		Assert.Equal((true, false), (chat.unconnectedGrp.activeSelf, chat.connectedGrp.activeSelf));

		var mod = new ModEntry("1", ModEntry.Type.Local, TestScene.DataPath) { metaData = new ModMetaData { title = "Rivers" } };
		var modRow = ResourceSingleton<AssetPoolManager>.Instance.Get<HostMultiplayerActiveModRowUI>();
		modRow.Init(mod, ModEntry.Type.Workshop);
		Assert.Equal(("Rivers", true, false), (modRow.titleTxt.text, modRow.workshopGrp.activeSelf, modRow.localGrp.activeSelf));
	}
}

/*
 * End-to-end xunit tests for the in-game mission info panel, its buttons, the sandbox settings
 * window and the challenge tier panel. Helper methods start games of each kind. Info() then
 * activates the shared panel, and Shown and Rows read which header groups and row labels are
 * active. Each test plays several games in a row on the same singletons (GameUI.instance,
 * CoreManager.instance, ProjectRomeUser.me). So the later asserts also check that nothing from the
 * previous game stays on the panel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiroRix.UI;
using Newtonsoft.Json.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class J40_J42_J49_MissionInfoTests
{
	/// <summary>
	/// Core scenario used as the base of the Workshop games, which pass a Workshop item id as
	/// PlayScenario's last argument.
	/// </summary>
	static ScenarioGame CoreScenario()
	{
		return ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B);
	}

	/// <summary>
	/// Built from the current UTC year and month and recomputed on every access, so it always names
	/// this month's frontier.
	/// </summary>
	static string CurrentFrontier => "frontier_" + DateTime.UtcNow.ToString("yyyyMM");

	static InfoPanelUI Info()
	{
		// Activate runs on every lookup so the panel's groups match the game now running; every
		// assert reads the panel only after this call.
		GameUI.instance.infoPanelUI.Activate();
		return GameUI.instance.infoPanelUI;
	}

	static string[] Shown(InfoPanelUI panel)
	{
		// Keys map each header group to a short name. The expected arrays in the tests list keys
		// in the order written here, e.g. a random sandbox game yields {"sandbox", "random"}.
		var groups = new Dictionary<string, GameObject>
		{
			["campaign"] = panel.campaignGrp, ["challenge"] = panel.challengeGrp, ["sandbox"] = panel.sandboxGrp, ["frontier"] = panel.frontierGrp,
			["random"] = panel.randomGrp, ["workshop"] = panel.workshopGrp, ["editorTest"] = panel.mapEditorTestGrp, ["multiplayer"] = panel.multiplayerGrp,
		};
		return groups.Where(group => group.Value.activeSelf).Select(group => group.Key).ToArray();
	}

	static string[] Rows<T>(Transform holder, Func<T, TMPro.TMP_Text> label) where T : AssetPoolItem
	{
		// Reads the label of every row of type T under the holder, nested ones included, and keeps
		// only rows whose own object is active, so deactivated pooled rows are not counted.
		return holder.GetComponentsInChildren<T>().Where(row => row.gameObject.activeSelf).Select(row => label(row).text).ToArray();
	}

	static void PlayChallenge()
	{
		TestScene.Build();
		// The challenge core scenario, single player, with no Workshop item (id 0).
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_K), ScenarioDifficulty.NORMAL, false, null, 0);
	}

	/// <summary>A frontier with a tick limit is scored on its cash measurement.</summary>
	static void PlayFrontier(string frontierId, int tickLimit = 0)
	{
		TestScene.Build();
		// The fixed seed keeps the generated map the same on every run.
		var settings = new MapGenerationSettings { seed = 3, tickLimit = tickLimit };
		// Only a timed frontier gets a cash measurement, which turns the panel to best-score mode
		// as the fallback test shows.
		if (tickLimit > 0) settings.victoryMeasurements.Add(new ScenarioVictoryMeasurementCashMoneyInfo());
		CoreManager.instance.PlayRandomGame(settings, frontierId, false, null);
	}

	static T Window<T>() where T : ProjectRomeWindow
	{
		// The lookup waits for StandIn.Frames(2) first; FindObjectOfType returns null when no
		// active object of type T exists.
		StandIn.Frames(2);
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	[Fact]
	public void J40_MissionInfo_HeaderOfEachGameKindGoalsTimeLimitMedalsAndMods()
	{
		// Starts from an empty Workshop state and registers one local mod, so "Local_gone" below
		// matches no mod and its row reads "Unknown mod".
		WorkshopFixture.Reset();
		WorkshopFixture.LocalMod("alpha", "Alpha");
		TestScene.Build();
		// A limit of 36000 ticks is expected to read "10 minutes"; with the 18000 best time below
		// read as "5 minutes", both fit 3600 ticks per minute.
		var settings = new MapGenerationSettings { seed = 7, tickLimit = 36000 };
		settings.victoryConditions.Add(new ScenarioVictoryMostCashMoneyInfo());
		CoreManager.instance.PlayRandomGame(settings, null, false, new List<string> { "Local_alpha", "Local_gone" });
		// Applying sandbox settings on top of a random game makes both the sandbox and the random
		// headers show.
		new SandboxGameSettings().Apply(Game.instance);
		InfoPanelUI panel = Info();
		Assert.Equal(new[] { "sandbox", "random" }, Shown(panel));
		// Size and biome come from the generation defaults, since the settings set only the seed
		// and the tick limit.
		Assert.Equal(("7", "Small (24 x 24)", "Temperate"), (panel.randomSeedLbl.text, panel.randomSizeLbl.text, panel.randomBiomeLbl.text));
		Assert.Equal(new[] { "Have the most cash when time is up" }, Rows<GameScenarioVictoryMostCashMoneyRowUI>(panel.victoryConditionGroupRowHolderTfm, row => row.descriptionLbl));
		Assert.True(panel.timeLimitGrp.activeSelf);
		Assert.Equal("10 minutes", panel.timeLimitPanel.timeLimitLbl.text);
		Assert.Equal(new[] { "Alpha", "Unknown mod" }, Rows<GameScenarioPanelPanelActiveModRowUI>(panel.modRowHolderTfm, row => row.titleLbl));
		Assert.True(panel.modsGrp.activeSelf);
		Assert.False(panel.medalsGrp.activeSelf);

		// A core scenario: the campaign header, its goal, its medal times and measurement, no mods.
		TestScene.PlayGame();
		// The measurement is added after the game has started, so the panel must pick it up when
		// Info() activates it again.
		Game.instance.victoryData.victoryMeasurements.Add(new ScenarioVictoryMeasurementCashMoneyInfo());
		panel = Info();
		Assert.Equal(new[] { "campaign" }, Shown(panel));
		Assert.Equal(("Mission 1", "First Landing"), (panel.campaignTitleLbl.text, panel.campaignNameLbl.text));
		Assert.True(panel.campaignLeaderboardBtn.gameObject.activeSelf);
		Assert.False(panel.aiDifficultyLevelLbl.gameObject.activeSelf);
		Assert.Equal(new[] { Game.instance.victoryData.victoryConditions[0].GetDescription() }, Rows<GameScenarioVictoryConstructBuildingsRowUI>(panel.victoryConditionGroupRowHolderTfm, row => row.descriptionLbl));
		Assert.True(panel.goalsGrp.activeSelf);
		Assert.False(panel.holdEntityInTerritoryPanel.gameObject.activeSelf);
		Assert.False(panel.timeLimitGrp.activeSelf || panel.timeLimitPanel.gameObject.activeInHierarchy || panel.modShowDetailTextureGrp.activeInHierarchy);
		Assert.True(panel.measurementsGrp.activeSelf);
		Assert.Equal("Cash balance", panel.measurementCashMoneyPanel.descriptionLbl.text);
		// The expected pattern shows gold and bronze and hides silver.
		Assert.Equal((true, false, true), (panel.goldMedalTimeRowUI.gameObject.activeSelf, panel.silverMedalTimeRowUI.gameObject.activeSelf, panel.bronzeMedalTimeRowUI.gameObject.activeSelf));
		Assert.Equal(("Gold", "1h 00m 00s"), (panel.goldMedalTimeRowUI.medalLbl.text, panel.goldMedalTimeRowUI.timeLbl.text));
		Assert.False(panel.modsGrp.activeSelf);

		// A challenge: its name, task, goal and tier times instead of the goal list and medals.
		PlayChallenge();
		panel = Info();
		Assert.Equal(new[] { "challenge" }, Shown(panel));
		Assert.Equal(("The Clipper Race", "Build a clipper as fast as you can."), (panel.challengeTitleLbl.text, panel.challengeDescriptionLbl.text));
		Assert.Equal("Build 1 Clipper", panel.challenge0GoalsUI.goalLbl.text);
		Assert.Equal(("Legendary", "0h 30m 00s"), (panel.legendaryTimeRowUI.levelLbl.text, panel.legendaryTimeRowUI.timeLbl.text));
		Assert.Equal(("Expert", "2h 00m 00s"), (panel.expertTimeRowUI.levelLbl.text, panel.expertTimeRowUI.timeLbl.text));
		Assert.True(panel.challengeLevelsGrp.activeSelf);
		Assert.False(panel.goalsGrp.activeSelf || panel.medalsGrp.activeSelf || panel.constructBoatsPanel.gameObject.activeInHierarchy);

		// A frontier of this month, with a best time kept on this machine.
		PlayFrontier(CurrentFrontier);
		// Best times are keyed by the id from ToFrontierRankingsId, not by the raw frontier id.
		ProjectRomeUser.me.bestFrontierTimes[CurrentFrontier.ToFrontierRankingsId()] = 18000;
		panel = Info();
		Assert.Equal(new[] { "frontier" }, Shown(panel));
		Assert.Equal("Frontiers - " + DateTime.UtcNow.ToString("MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture), panel.frontierTitleLbl.text);
		Assert.Equal(("5 minutes", "-"), (panel.frontierBestTimeValueLbl.text, panel.frontierRankValueLbl.text));
		Assert.True(panel.frontierBestTimeGrp.activeSelf && panel.frontierRankGrp.activeSelf && !panel.frontierEndedGrp.activeSelf);

		// A Workshop map: the item's title and its creator's name.
		WorkshopFixture.Item(931, "Isle", "Map");
		TestScene.Build();
		CoreManager.instance.PlayScenario(CoreScenario(), ScenarioDifficulty.NORMAL, false, null, 931);
		panel = Info();
		Assert.Equal(new[] { "workshop" }, Shown(panel));
		Assert.Equal(("Isle", "Ann"), (panel.workshopNameLbl.text, panel.workshopCreatorLbl.text));

		// A test from the map editor, played by sandbox rules: the map's title.
		J52_J62_J74_MapEditorTests.Editor();
		J52_J62_J74_MapEditorTests.TestPlay();
		panel = Info();
		Assert.Equal(new[] { "editorTest" }, Shown(panel));
		Assert.Equal("First Landing", panel.mapEditorTestNameLbl.text);

		// A multiplayer game of a core scenario, with its medal times.
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_L), ScenarioDifficulty.NORMAL, true, null, 0);
		panel = Info();
		Assert.Equal(new[] { "multiplayer" }, Shown(panel));
		Assert.Equal("Twin Shores", panel.multiplayerScenarioNameLbl.text);
		Assert.Equal((true, "1h 00m 00s"), (panel.goldMedalTimeRowUI.gameObject.activeSelf, panel.goldMedalTimeRowUI.timeLbl.text));

		// The tutorial next: its name, and nothing of the match before it.
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.TUTORIAL_1), ScenarioDifficulty.NORMAL, false, null, 0);
		panel = Info();
		// The multiplayer label must be hidden again after the multiplayer game before it.
		Assert.Equal(("Mission 2", "Tutorial", false), (panel.campaignTitleLbl.text, panel.campaignNameLbl.text, panel.multiplayerScenarioNameLbl.gameObject.activeInHierarchy));
	}

	[Fact]
	public void J40_FrontierFallbacks_ScoreModeDashOnTheShownLabel_EndedFrontierHidesRank_UnknownChallenge()
	{
		// The tick limit puts the frontier in score mode; clearing the stored best values makes
		// the score read "-".
		PlayFrontier(CurrentFrontier, 36000);
		ProjectRomeUser.me.bestFrontierTimes.Clear();
		InfoPanelUI panel = Info();
		Assert.True(panel.frontierBestScoreGrp.activeSelf && !panel.frontierBestTimeGrp.activeSelf && panel.measurementsGrp.activeSelf);
		Assert.Equal(("-", "Cash balance"), (panel.frontierBestScoreValueLbl.text, panel.measurementCashMoneyPanel.descriptionLbl.text));
		// The stored value int.MaxValue - 250 is expected to display as "$250", so the score label
		// shows the distance from int.MaxValue.
		ProjectRomeUser.me.bestFrontierTimes[CurrentFrontier.ToFrontierRankingsId()] = int.MaxValue - 250;
		Assert.Equal("$250", Info().frontierBestScoreValueLbl.text);

		// A frontier id from a past month shows the ended group and hides the rank and the
		// leaderboard button.
		PlayFrontier("frontier_202001");
		panel = Info();
		Assert.True(panel.frontierEndedGrp.activeSelf);
		Assert.False(panel.frontierRankGrp.activeSelf || panel.frontierLeaderboardBtn.gameObject.activeSelf);

		TestScene.PlayGame();
		// The challenge flag is set on a core scenario that has no challenge data, so the title
		// falls back to the error text.
		Game.instance.isChallengeEnabled = true;
		panel = Info();
		Assert.Equal("Error: Unknown Challenge", panel.challengeTitleLbl.text);
		Assert.False(panel.challengeLevelsGrp.activeSelf);
	}

	[Fact]
	public void J41_MissionInfoButtons()
	{
		WorkshopFixture.Reset();
		ModEntry alpha = WorkshopFixture.LocalMod("alpha", "Alpha");
		// Exports the default codex to JSON and loads it, so setMonumentLimit can write a full
		// codex with only Monument_Small's maxAmount changed into the mod's folder.
		Codex codex = new Codex();
		codex.Init();
		codex.ExportDefaultToJson();
		var modCodex = JObject.Parse(File.ReadAllText(Path.Combine(TestScene.DataPath, "DefaultCodex.json")));
		Action<int> setMonumentLimit = limit =>
		{
			modCodex["buildings"].Single(building => (string)building["typeId"] == "Monument_Small")["maxAmount"] = limit;
			File.WriteAllText(Path.Combine(alpha.folder, ModEntry.CODEX_FILE), modCodex.ToString());
		};
		// Reads the live codex of the running game, so it shows whether the mod's codex file is in
		// effect.
		Func<int> monumentLimit = () => Game.instance.codex.GetInfo<BuildingInfo>(EntityInfo.Type.BUILDING, (int)BuildingID.Monument_Small).maxAmount;
		setMonumentLimit(3);
		TestScene.PlayGame();
		// With no goals the goals group is hidden; ClickResetVictoryConditions must restore the
		// scenario's single construct-buildings goal and show it again.
		Game.instance.victoryData.victoryConditions.Clear();
		InfoPanelUI panel = Info();
		Assert.False(panel.modReloadCodexGrp.activeInHierarchy);
		// The detail texture group follows the dev tools toggle both ways.
		ResourceSingleton<DevTools>.Instance.Toggle(true);
		Assert.True(panel.modShowDetailTextureGrp.activeSelf);
		ResourceSingleton<DevTools>.Instance.Toggle(false);
		Assert.False(panel.modShowDetailTextureGrp.activeSelf || panel.detailTextureButtonTxt.gameObject.activeInHierarchy);
		Assert.False(panel.goalsGrp.activeSelf);
		panel.ClickResetVictoryConditions();
		Assert.IsType<ScenarioVictoryConstructBuildingsInfo>(Game.instance.victoryData.victoryConditions.Single());
		Assert.True(panel.goalsGrp.activeSelf);

		panel.ClickOpenCampaignLeaderboard();
		RankingsWindowParams rankings = Window<RankingsWindow>().rankingsParams;
		Assert.Equal((ScenarioID.SCENARIO_B, "Mission 1"), (rankings.scenarioId, rankings.presetTitle));

		panel.ClickEditSandboxSettings();
		Assert.NotNull(Window<EditSandboxWindow>());

		// The mod is not active yet, so the base codex limit of 1 holds despite the file saying 3.
		Assert.Equal(1, monumentLimit());
		panel.ClickEditMods();
		var modBrowser = Assert.IsType<ModBrowserWindow>(WindowManager.instance.currentWindow);
		// The mod browser's rows are searched only after StandIn.Frames(3).
		StandIn.Frames(3);
		modBrowser.manageAvailableRowHolderTfm.GetComponentsInChildren<ModBrowserManageRowUI>().Single(row => row.titleLbl.text == "Alpha").ClickToggle(true);
		Assert.Equal(new[] { "Local_alpha" }, Game.instance.activeModIds);
		modBrowser.ClickClose();
		// Closing the browser after enabling the mod applies its codex, so the limit becomes the 3
		// from its file.
		Assert.Equal(3, monumentLimit());
		Assert.Equal(new[] { "Alpha" }, Rows<GameScenarioPanelPanelActiveModRowUI>(panel.modRowHolderTfm, row => row.titleLbl));

		// The file is rewritten to 5 while the game runs; only ClickReloadCodex brings the new
		// value in, and the construction panel's building list must be rebuilt to match the codex.
		setMonumentLimit(5);
		panel.ClickReloadCodex();
		Assert.Equal(5, monumentLimit());
		Assert.Equal(Game.instance.codex.buildings.Count, GameUI.instance.constructionPanelUI.buildingIds.Count);
		// A new random game with the same mod must load the file again and keep 5.
		CoreManager.instance.PlayRandomGame(new MapGenerationSettings { seed = 3 }, null, false, new List<string> { "Local_alpha" });
		Assert.Equal(5, monumentLimit());

		PlayFrontier(CurrentFrontier, 36000);
		Info().ClickOpenFrontierLeaderboard();
		rankings = Window<RankingsWindow>().rankingsParams;
		// The frontier has a tick limit, so the leaderboard opens in SCORE mode.
		Assert.Equal((CurrentFrontier, RankingsWindow.FrontierScoreMode.SCORE), (rankings.frontierId, rankings.frontierScoreMode));

		WorkshopFixture.Item(932, "Reef", "Map");
		TestScene.Build();
		CoreManager.instance.PlayScenario(CoreScenario(), ScenarioDifficulty.NORMAL, false, null, 932);
		panel = Info();
		panel.ClickOpenCustomMapLeaderboard();
		rankings = Window<RankingsWindow>().rankingsParams;
		// The rankings carry the Workshop item id as an unsigned long, plus the item's title.
		Assert.Equal((932ul, "Reef"), (rankings.customMapId, rankings.presetTitle));
		panel.ClickOpenInWorkshop();
		// SteamFriends.lastWebPage records the page the button opened, which must point at item
		// 932.
		Assert.Equal("https://steamcommunity.com/sharedfiles/filedetails/?id=932", SteamFriends.lastWebPage);

		J52_J62_J74_MapEditorTests.Editor();
		J52_J62_J74_MapEditorTests.TestPlay();
		Info().ClickReturnToMapEditor();
		Assert.True(CoreManager.instance.IsInScenarioEditor());
	}

	[Fact]
	public void J42_EditSandbox_ShowsRulesLocksAndWarnings_SaveAppliesCloseDiscards()
	{
		TestScene.PlayGame();
		// Starts with no tech research, market off, space ports limited and unlimited monuments
		// on, so every toggle below begins away from its edited value.
		new SandboxGameSettings { techResearchSetting = GameSettingTechResearch.NONE, marketSetting = GameSettingMarket.OFF, unlimitedSpacePortsSetting = GameSettingUnlimitedSpacePorts.OFF, unlimitedMonumentsSetting = GameSettingUnlimitedMonuments.ON }.Apply(Game.instance);
		Func<EditSandboxWindow> open = () =>
		{
			GameUI.instance.infoPanelUI.ClickEditSandboxSettings();
			return Window<EditSandboxWindow>();
		};
		EditSandboxWindow window = open();
		Assert.Equal((true, true, true, true, true), (window.fogOfWarOnTgl.isOn, window.fogOfWarOnTgl.interactable, window.marketOffTgl.isOn, window.unlimitedMonumentsOnTgl.isOn, window.techResearchNoneTgl.isOn));
		// The unlimited space ports toggle is locked while the market is off and unlocks once
		// market on is clicked.
		Assert.False(window.unlimitedSpacePortsOnTgl.interactable || window.unlimitedSpacePortsOffTgl.isOn);
		Assert.False(window.fogOfWarRevertWarningGrp.activeSelf || window.techResearchRevertWarningGrp.activeSelf);
		window.ClickFogOfWarOff(true);
		window.ClickTechResearchAll(true);
		window.ClickMarketOn(true);
		// Turning fog of war off and researching all tech each show a warning that they cannot be
		// reverted.
		Assert.True(window.fogOfWarRevertWarningGrp.activeSelf && window.techResearchRevertWarningGrp.activeSelf);
		Assert.True(window.unlimitedSpacePortsOnTgl.interactable);
		window.ClickUnlimitedSpacePortsOn(true);
		// Close must discard every edit: fog stays on, the market off, space ports limited, tech
		// not researched.
		window.ClickClose();
		Assert.True(Game.instance.isFogOfWar && !Game.instance.isMarketEnabled && !Game.instance.isSpacePortsUnlimited && !Player.me.HasResearchedAllTech());

		window = open();
		Assert.True(window.fogOfWarOnTgl.isOn && window.marketOffTgl.isOn);
		window.ClickFogOfWarOff(true);
		window.ClickTechResearchAll(true);
		window.ClickMarketOn(true);
		window.ClickUnlimitedSpacePortsOn(true);
		window.ClickUnlimitedMonumentsOff(true);
		// Save applies all edits. Fog off clears the environment flag, unlimited space ports
		// removes every player's Space_Port limit, and unlimited monuments off sets the
		// Monument_Small limit to 1.
		window.ClickSave();
		Assert.False(Game.instance.isFogOfWar || Game.instance.environmentVariables.IsFogWar());
		Assert.True(Game.instance.isMarketEnabled && Game.instance.isSpacePortsUnlimited && !Game.instance.isMonumentUnlimited && Player.me.HasResearchedAllTech());
		foreach (Player player in Game.instance.playerManager.players)
		{
			Assert.False(player.buildingCountLimitDict.ContainsKey(BuildingID.Space_Port));
			Assert.Equal(1, player.buildingCountLimitDict[BuildingID.Monument_Small]);
		}

		window = open();
		// After saving, fog off and all tech can no longer be undone, so those toggles are shown
		// on but not interactable.
		Assert.False(window.techResearchAllTgl.interactable || window.fogOfWarOffTgl.interactable);
		Assert.True(window.techResearchAllTgl.isOn && window.fogOfWarOffTgl.isOn && window.unlimitedSpacePortsOnTgl.isOn);
	}

	[Fact]
	public void J49_ChallengePanel_NameTaskAndTiers()
	{
		PlayChallenge();
		// The clipper built past the legendary time, within the champion's: the periodic check sees it.
		while (Game.instance.gameTick < 200000) Game.instance.ProcessTick();
		Player.me.boats.Add(new TransportBoat { typeId = BoatID.Clipper });
		// StandIn.Frames(60) runs before the panel is checked, so the periodic check can see the
		// new clipper.
		StandIn.Frames(60);
		ChallengePanelUI panel = GameUI.instance.challengePanelUI;
		Assert.True(panel.gameObject.activeSelf);
		panel.Activate();
		Assert.Equal(("The Clipper Race", "Build a clipper as fast as you can."), (panel.headerLbl.text, panel.descriptionLbl.text));
		Assert.Equal(new[] { "Expert", "Champion", "Legendary" }, panel.rowUIs.Select(row => row.levelLbl.text));
		Assert.Equal(new[] { "2h 00m 00s", "1h 00m 00s", "0h 30m 00s" }, panel.rowUIs.Select(row => row.timeLbl.text));
		// Expert and champion count as achieved; legendary does not, as the tick count above
		// shows.
		Assert.Equal(new[] { true, true, false }, panel.rowUIs.Select(row => row.achievedGrp.activeSelf));
		// Clears the achievements and saves, so the challenge result is not kept for later tests.
		ProjectRomeUser.me.achievements.Clear();
		ProjectRomeUser.me.Save();

		TestScene.PlayGame();
		// Starting an ordinary game must turn the challenge off and hide its panel.
		Assert.False(GameUI.instance.challengePanelUI.gameObject.activeSelf || Game.instance.isChallengeEnabled);
	}
}

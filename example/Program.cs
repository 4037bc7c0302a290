// The start: does Unity's part and no more. It creates the scene's root objects, lets the engine
// stand-in run frames, and prints the screen.
using System;
using System.Linq;
using MiroRix.UI;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>The scene's root objects, as Unity creates them when the scene loads.</summary>
	public static GameObject[] Build()
	{
		var windowManager = new GameObject("WindowManager");
		GameObject prefabs = BuildPrefabs(windowManager.AddComponent<WindowManager>());
		var gameUI = new GameObject("GameUI");
		// The challenge panel's three tier rows, as the scene holds them.
		GameUI gameUIComponent = gameUI.AddComponent<GameUI>();
		ChallengePanelUI challengePanelUI = gameUIComponent.challengePanelUI;
		challengePanelUI.rowUIs = Children<ChallengePanelUIChallengeAchievementRowUI>(challengePanelUI, 3);
		// The tooltip's military section and its status row.
		TooltipExtraBuildingMilitaryUI military = gameUIComponent.tooltip2UI.extraBuildingMilitaryUI;
		military.activeRowItems.AddRange(Children<TooltipExtraBuildingStatusUI>(military, 1));
		// The mission info's Reload codex group sits in its mods group, hidden with it.
		InfoPanelUI info = gameUIComponent.infoPanelUI;
		Nest(info.modsGrp, info.modReloadCodexGrp.transform);
		// Its time limit sits in the time-limit group; the dev-mode texture tools, with their button's
		// label, start hidden.
		Nest(info.timeLimitGrp, info.timeLimitPanel);
		Nest(info.modShowDetailTextureGrp, info.detailTextureButtonTxt);
		info.modShowDetailTextureGrp.SetActive(false);
		gameUIComponent.debugMainDetailTextureImg.gameObject.SetActive(false);
		// Each game kind's header, the goal panels, the measurements, challenge goals and tiers and the
		// medal times sit in their groups, hidden with them.
		Nest(info.goalsGrp, info.dominationPanel, info.cashMoneyBalancePanel, info.constructBoatsPanel, info.constructBuildingsPanel, info.techResearchPanel, info.traderReputationPanel, info.resourceStoragePanel, info.holdEntityInTerritoryPanel);
		Nest(info.campaignGrp, info.campaignTitleLbl, info.campaignNameLbl, info.aiDifficultyLevelLbl, info.campaignLeaderboardBtn);
		Nest(info.challengeGrp, info.challengeTitleLbl, info.challengeDescriptionLbl);
		Nest(info.frontierGrp, info.frontierTitleLbl, info.frontierEndedGrp.transform, info.frontierTimeScoreGrp.transform, info.frontierLeaderboardBtn);
		Nest(info.frontierTimeScoreGrp, info.frontierBestTimeGrp.transform, info.frontierBestScoreGrp.transform, info.frontierRankGrp.transform);
		Nest(info.frontierBestTimeGrp, info.frontierBestTimeValueLbl);
		Nest(info.frontierBestScoreGrp, info.frontierBestScoreValueLbl);
		Nest(info.frontierRankGrp, info.frontierRankValueLbl);
		Nest(info.randomGrp, info.randomSeedLbl, info.randomSizeLbl, info.randomBiomeLbl, info.randomWaterLbl, info.randomTreesLbl, info.randomNaturalResourcesLbl, info.randomFishLbl);
		Nest(info.workshopGrp, info.workshopNameLbl, info.workshopCreatorLbl);
		Nest(info.mapEditorTestGrp, info.mapEditorTestNameLbl);
		Nest(info.multiplayerGrp, info.multiplayerScenarioNameLbl);
		Nest(info.measurementsGrp, info.measurementCashMoneyPanel);
		Nest(info.challengeGoalsGrp, info.challenge0GoalsUI, info.challenge1GoalsUI, info.challenge2GoalsUI, info.challenge3GoalsUI);
		Nest(info.medalsGrp, info.goldMedalTimeRowUI, info.silverMedalTimeRowUI, info.bronzeMedalTimeRowUI);
		Nest(info.challengeLevelsGrp, info.legendaryTimeRowUI, info.championTimeRowUI, info.expertTimeRowUI);
		// The side alerts' counts sit in their alerts, hidden with them.
		NotificationsPanelUI alerts = gameUIComponent.notificationsPanelUI;
		Nest(alerts.treeAlertGrp, alerts.treeAlertLbl);
		Nest(alerts.stoneAlertGrp, alerts.stoneAlertLbl);
		// The colony name's input field shows only while the name is edited.
		gameUIComponent.colonyNameUI.nameIpt.gameObject.SetActive(false);
		// The live victory conditions' rows sit in its open group: the closed panel hides them; the
		// time left, its progress and completion sit in the time-limit group.
		LiveVictoryConditionsPanelUI live = gameUIComponent.liveVictoryConditionsPanelUI;
		Nest(live.openGrp, live.victoryConditionGroupRowHolderTfm);
		Nest(live.timeLimitGrp, live.mainLbl, live.progressGrp.transform, live.widthBar, live.completeGrp.transform);
		// The panels' tabs and graph spans, each set in its toggle group: turning one on turns the
		// others off.
		ColonyStatsPanelUI colonyStats = gameUIComponent.colonyStatsPanelUI;
		Group(colonyStats.productivityTgl, colonyStats.journeyTimesTgl, colonyStats.cashMoneyTgl, colonyStats.researchHistoryTgl);
		Group(colonyStats.productivityUI.lastWeekTgl, colonyStats.productivityUI.lastMonthTgl);
		Group(colonyStats.cashMoneyIncomeUI.lastMonthTgl, colonyStats.cashMoneyIncomeUI.lastYearTgl);
		Group(gameUIComponent.marketPanel.marketTgl.mainTgl, gameUIComponent.marketPanel.contractsTgl.mainTgl);
		// The market's trade section is hidden until chosen; the panel opens on its contracts.
		gameUIComponent.marketPanel.marketPanelUI.gameObject.SetActive(false);
		EntityBuildingProductionStatsUI productionStats = gameUIComponent.entityInfoPanel2UI.productionStatsUI;
		Group(productionStats.lastDayTgl, productionStats.lastWeekTgl, productionStats.lastMonthTgl);
		var world = new GameObject("World");
		world.AddComponent<CameraManager>();
		world.AddComponent<GameRender>();
		world.AddComponent<InputManager>();
		world.AddComponent<UIManager>();
		var mapEditorUI = new GameObject("MapEditorUI");
		mapEditorUI.SetActive(false);
		MapEditorUI mapEditorUIComponent = mapEditorUI.AddComponent<MapEditorUI>();
		ToggleGroup menuIcons = mapEditorUIComponent.menuIconsTglGrp;
		// The remove brush's size slider spans the sculpt brush's sizes.
		mapEditorUIComponent.removeBrushUI.brushSizeSld.maxValue = 100f;
		// The verification panel's error count and rows sit in its errors group, hidden with it.
		Nest(mapEditorUIComponent.verificationPanelUI.errorsGrp, mapEditorUIComponent.verificationPanelUI.errorsLbl, mapEditorUIComponent.verificationPanelUI.rowHolder);
		foreach (var mode in new[] { InputManager.InputMode.GOD_SELECT, InputManager.InputMode.GOD_SCULPT, InputManager.InputMode.GOD_PAINT_TERRAIN, InputManager.InputMode.GOD_PAINT_FLORA, InputManager.InputMode.GOD_PAINT_MOUNTAIN_MINES, InputManager.InputMode.GOD_PAINT_NATURAL_RESOURCES, InputManager.InputMode.GOD_PAINT_FISH, InputManager.InputMode.GOD_CLEAR_ENTITIES })
		{
			var icon = Prefab<Toggle>(menuIcons.gameObject).gameObject.AddComponent<MapEditorInputModeIcon>();
			icon.inputMode = mode;
			icon.mainTgl.group = menuIcons;
		}
		mapEditorUI.SetActive(true);
		mapEditorUI.SetActive(false);
		var coreManager = new GameObject("CoreManager");
		coreManager.AddComponent<CoreManager>();
		StandIn.SceneLoaded("Main");
		return new[] { prefabs, windowManager, gameUI, world, mapEditorUI, coreManager };
	}

	/// <summary>
	/// The prefabs the window manager and the asset pool copy, with the parts they hold in arrays:
	/// five rating stars, three featured maps.
	/// </summary>
	static GameObject BuildPrefabs(WindowManager windowManager)
	{
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		ResourceSingleton<AssetPoolManager>.Instance.prefabs.RemoveAll(prefab => prefab == null);
		var localRow = Prefab<ModBrowserLocalRowUI>(prefabs);
		localRow.ratingFills = Children<Image>(localRow, 5);
		ResourceSingleton<AssetPoolManager>.Instance.prefabs.Add(localRow);
		// A research history row starts unselected.
		var researchRow = Prefab<ColonyStatsPanelResearchHistoryRowUI>(prefabs);
		researchRow.selectedGrp.SetActive(false);
		ResourceSingleton<AssetPoolManager>.Instance.prefabs.Add(researchRow);
		var modBrowser = Prefab<ModBrowserWindow>(prefabs);
		modBrowser.modBrowserWorkshopModPanelUI.ratingFills = Children<Image>(modBrowser.modBrowserWorkshopModPanelUI, 5);
		windowManager.windowPrefabs.Add(modBrowser);
		var scenarioBrowser = Prefab<ScenarioBrowserWindow>(prefabs);
		scenarioBrowser.scenarioBrowserPanel.ratingFills = Children<Image>(scenarioBrowser.scenarioBrowserPanel, 5);
		scenarioBrowser.featuredItemUIs = Children<ScenarioBrowserFeaturedItemUI>(scenarioBrowser, 3);
		windowManager.windowPrefabs.Add(scenarioBrowser);
		return prefabs;
	}

	static T Prefab<T>(GameObject prefabs) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.SetParent(prefabs.transform);
		return go.AddComponent<T>();
	}

	static void Nest(GameObject group, params Component[] parts)
	{
		foreach (Component part in parts)
		{
			part.transform.SetParent(group.transform);
		}
	}

	static void Group(params Toggle[] toggles)
	{
		ToggleGroup group = toggles[0].transform.parent.gameObject.AddComponent<ToggleGroup>();
		foreach (Toggle toggle in toggles)
		{
			toggle.group = group;
		}
	}

	static T[] Children<T>(Component owner, int count) where T : Component
	{
		return Enumerable.Range(0, count).Select(i =>
		{
			var child = new GameObject(typeof(T).Name + i);
			child.transform.SetParent(owner.transform);
			return child.AddComponent<T>();
		}).ToArray();
	}
}

public static class Program
{
	public static void Main()
	{
		// The game's servers, on this machine.
		var server = new Servers.GameServer().Start();
		Scene.Build();
		ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl = server.baseUrl;
		StandIn.Frames(2);
		Console.Write(StandIn.Screen());
		server.Stop();
	}
}

/*
 * Checks the colony panels of the game UI against state set directly on the player, market or
 * game: the colony stats tabs with their help and graphs, colony naming, the age and energy
 * overviews, the market and contracts panels, notifications, production widgets and the hover
 * tooltip. Most tests start a game with TestScene.PlayGame, or with PlayMarketGame where the
 * market must be on. They change data, open a panel with Activate and read its labels, toggles and
 * graph points. Points and ActiveRows turn graphs and shown rows into arrays, and some tests save
 * and load to check that a panel shows the same afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using ChartAndGraph;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J28_J39_J47_ColonyPanelsTests
{
	static float[] Points(GraphChartBase graph, string category = "Data1")
	{
		// Returns only the y values of one category, "Data1" unless another is named, in the order
		// the data source holds them.
		return graph.DataSource.GetCategory(category).points.Select(p => p.y).ToArray();
	}

	static T[] ActiveRows<T>(Transform holder) where T : Component
	{
		// Without includeInactive, GetComponentsInChildren skips inactive objects, and the parent
		// check keeps only direct children of holder, so nested rows and hidden rows are not
		// counted.
		return holder.GetComponentsInChildren<T>().Where(c => c.transform.parent == holder).ToArray();
	}

	/// <summary>The core scenario test-played with the market on.</summary>
	static Player PlayMarketGame()
	{
		TestScene.Build();
		// The market can only be switched on through SandboxGameSettings, so the core scenario is
		// saved as "_last_tested" and test-played; Player.me of that sandbox is returned.
		ResourceSingleton<ScenarioManager>.Instance.SaveUserScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B), "_last_tested");
		CoreManager.instance.PlayTestSandbox("_last_tested", ScenarioGame.Type.User, ScenarioDifficulty.NORMAL, new SandboxGameSettings { marketSetting = GameSettingMarket.ON });
		return Player.me;
	}

	[Fact]
	public void J28_ColonyStats_TabsHeadersHelpAndIncomeToggle()
	{
		TestScene.PlayGame();
		var panel = GameUI.instance.colonyStatsPanelUI;
		var help = GameUI.instance.topLeftHelpPanelUI;
		// The income toggle stays hidden while the market is off.
		Assert.False(panel.cashMoneyTgl.gameObject.activeSelf);
		panel.Activate();
		Assert.True(panel.productivityUI.gameObject.activeSelf);
		Assert.Equal("Productivity", panel.subHeaderLbl.text);

		// Each entry gives a tab's component, its expected subheader and whether help opens for
		// it; Research History has none.
		var tabs = new (ColonyStatsPanelUI.Mode mode, Component ui, string header, bool hasHelp)[]
		{
			(ColonyStatsPanelUI.Mode.ProductionItemJourneyTimes, panel.productionItemJourneyTimesUI, "Late Deliveries", true),
			(ColonyStatsPanelUI.Mode.CashMoneyIncome, panel.cashMoneyIncomeUI, "Income", true),
			(ColonyStatsPanelUI.Mode.ResearchHistory, panel.researchHistoryUI, "Research History", false),
			(ColonyStatsPanelUI.Mode.Productivity, panel.productivityUI, "Productivity", true),
		};
		foreach (var tab in tabs)
		{
			panel.SetMode(tab.mode);
			Assert.True(tab.ui.gameObject.activeSelf);
			// After each SetMode exactly one tab component is active.
			Assert.Single(tabs, other => other.ui.gameObject.activeSelf);
			Assert.Equal(tab.header, panel.subHeaderLbl.text);
			// Help is closed before each click, so the check sees only what that tab's help click
			// opens.
			GameUI.instance.CloseTopLeftHelpPanel();
			panel.ClickHelp();
			Assert.Equal(tab.hasHelp, help.gameObject.activeSelf);
			if (tab.hasHelp) Assert.Equal(tab.header, help.titleLbl.text);
		}
		// Turning the journey toggle on brings back the late deliveries tab.
		panel.journeyTimesTgl.isOn = true;
		Assert.True(panel.productionItemJourneyTimesUI.gameObject.activeSelf);
		// Closing the panel also closes its help panel.
		panel.Close();
		Assert.False(help.gameObject.activeSelf);

		Game.instance.isMarketEnabled = true;
		// InitGame reads isMarketEnabled again, and that shows the income toggle.
		panel.InitGame();
		Assert.True(panel.cashMoneyTgl.gameObject.activeSelf);
		// Left on the income tab, the next game without the market opens on productivity.
		panel.Activate();
		panel.cashMoneyTgl.isOn = true;
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B), ScenarioDifficulty.NORMAL, false, null, 0);
		panel.Activate();
		Assert.Equal(("Productivity", true), (panel.subHeaderLbl.text, panel.productivityTgl.isOn));
	}

	[Fact]
	public void J29_Productivity_LabelFillAndGraph()
	{
		Player me = TestScene.PlayGame();
		// Adds one building at 0.62 productivity; 3 × 3600 ticks make three days here, with the
		// same 3600 ticks a day that J31 runs.
		me.buildings.Add(new Building { productionData = new BuildingProductionData { productivity = 0.62f } });
		for (int tick = 0; tick < 3 * 3600; tick++) Game.instance.ProcessTick();
		var panel = GameUI.instance.colonyStatsPanelUI;
		panel.Activate();
		var productivity = panel.productivityUI;
		Assert.Equal("62", productivity.currentProductivityLbl.text);
		Assert.Equal(0.62f, productivity.productivityCircleFillImg1.fillAmount, 3);
		// The week view has seven daily points: four empty days, then the three played days at
		// 0.62. The label shows 62 as a percentage, and the circle fills to 0.62.
		Assert.Equal(new[] { 0f, 0f, 0f, 0f, 0.62f, 0.62f, 0.62f }, Points(productivity.graph));
		productivity.lastMonthTgl.isOn = true;
		float[] month = Points(productivity.graph);
		// The month view has 30 points, and only the last three are non-zero, so the first 27 are
		// zero.
		Assert.Equal(30, month.Length);
		Assert.Equal(new float[27], month.Take(27));
	}

	[Fact]
	public void J30_LateDeliveries_FiltersSelectionAndRoute()
	{
		Player me = TestScene.PlayGame();
		// One two-tile route is shared by all three arrivals.
		var route = new List<FloorTileLayerRef> { new FloorTileLayerRef(new FloorIntVector2(1, 1), 0), new FloorTileLayerRef(new FloorIntVector2(2, 1), 0) };
		foreach (float factor in new[] { 0.5f, 0.9f, 1.4f })
		{
			// Factors 0.5, 0.9 and 1.4 show as the percentages "50", "90" and "140".
			me.RecordItemArrival(new BuildingItemArrivalRecord { itemTypeId = ItemID.STONE, journeyTimeFactor = factor, journeyLayerRefs = route });
		}
		var panel = GameUI.instance.colonyStatsPanelUI;
		panel.Activate();
		panel.SetMode(ColonyStatsPanelUI.Mode.ProductionItemJourneyTimes);
		var journeys = panel.productionItemJourneyTimesUI;
		ColonyStatsPanelProductionItemJourneyTimeRowUI[] Shown() => ActiveRows<ColonyStatsPanelProductionItemJourneyTimeRowUI>(journeys.rowHolder);

		// The default filters show only the warning (90) and alert (140) rows; on-time deliveries
		// are hidden.
		Assert.Equal(new[] { "90", "140" }, Shown().Select(r => r.timeFactorLbl.text));
		journeys.ClickWarningsFilter(false);
		Assert.Equal(new[] { "140" }, Shown().Select(r => r.timeFactorLbl.text));
		journeys.ClickOnTimeFilter(true);
		Assert.Equal(new[] { "50", "140" }, Shown().Select(r => r.timeFactorLbl.text));
		journeys.ClickOnTimeFilter(false);
		journeys.ClickAlertsFilter(false);
		// With every filter off no row shows, and the no-filters group appears.
		Assert.Empty(Shown());
		Assert.True(journeys.noFiltersGrp.activeSelf);

		journeys.ClickAlertsFilter(true);
		var late = Shown().Single();
		// Clicking the alert row moves the camera to (2,1), the route's last tile, and draws one
		// alert overlay with one item for each route layer.
		late.Click();
		Assert.Equal(new Vector3(2f, 1f, 0f), CameraManager.instance.cam.transform.position);
		var overlay = GameRender.instance.floorRender.routeOverlayRenderManager.overlays.Values.Single();
		Assert.Equal(RouteOverlayRender.Type.ITEM_ROUTE_ALL_ALERT, overlay.type);
		Assert.Equal(2, overlay.items.Count);
		Assert.True(late.selectedGrp.activeSelf);
		// Another filter moves the selected delivery to another row: only its row shows selected.
		journeys.ClickOnTimeFilter(true);
		Assert.Single(Shown(), r => r.selectedGrp.activeSelf);
		journeys.ClickOnTimeFilter(false);
		// Clicking the same row again removes the overlay and clears its selection.
		late.Click();
		Assert.Empty(GameRender.instance.floorRender.routeOverlayRenderManager.overlays);
		Assert.False(late.selectedGrp.activeSelf);
	}

	[Fact]
	public void J31_Income_MonthAndYearPoints()
	{
		Player me = PlayMarketGame();
		for (int day = 0; day < 14; day++)
		{
			// Income alternates +30 and −12 each day, with 3600 ticks per day, over 14 days.
			me.cashMoneyData.AddAmount(day % 2 == 0 ? 30f : -12f);
			for (int tick = 0; tick < 3600; tick++) Game.instance.ProcessTick();
		}
		var panel = GameUI.instance.colonyStatsPanelUI;
		panel.Activate();
		panel.SetMode(ColonyStatsPanelUI.Mode.CashMoneyIncome);
		var income = panel.cashMoneyIncomeUI;
		float[] month = Points(income.graph);
		// The month view has 28 daily points, and the 14 played days start at index 14 with 30,
		// −12; the axis labels show the highest and lowest, 30 and −12.
		Assert.Equal(28, month.Length);
		Assert.Equal(new[] { 30f, -12f }, month.Skip(14).Take(2));
		Assert.Equal(("30", "-12"), (income.vertAxisTopLbl.text, income.vertAxisBottomLbl.text));
		income.lastYearTgl.isOn = true;
		float[] year = Points(income.graph);
		// Year view: 48 weekly sums. Worked: days 0–6 give 4 × 30 − 3 × 12 = 84, and days 7–13
		// give 3 × 30 − 4 × 12 = 42, the last two points.
		Assert.Equal(48, year.Length);
		Assert.Equal(new[] { 84f, 42f }, year.Skip(46));
	}

	[Fact]
	public void J32_ResearchHistory_RowsOrEmpty()
	{
		Player me = TestScene.PlayGame();
		var panel = GameUI.instance.colonyStatsPanelUI;
		panel.Activate();
		panel.SetMode(ColonyStatsPanelUI.Mode.ResearchHistory);
		var research = panel.researchHistoryUI;
		// The empty group shows while nothing has been researched.
		Assert.True(research.emptyGrp.activeSelf);

		Game.instance.gameTick = 216600;
		// Worked: the row's time is the current tick less the given tick, 216600 − 600 = 216000,
		// shown as "Took 1:00:00".
		me.CompleteResearch(TechID.MINING_1, 600);
		var row = ActiveRows<ColonyStatsPanelResearchHistoryRowUI>(research.rowHolderTfm).Single();
		Assert.Equal(("Mining", false), (row.titleLbl.text, row.selectedGrp.activeSelf));
		Assert.Equal("Took 1:00:00", row.tookLbl.text);
		Assert.Equal(216000, row.tookTicksTrigger.ticks);
		Assert.False(research.emptyGrp.activeSelf);
	}

	[Fact]
	public void J33_ColonyName_RecordedBlankIgnoredReplayRefused()
	{
		Player me = TestScene.PlayGame();
		var colonyName = GameUI.instance.colonyNameUI;
		Assert.False(colonyName.nameIpt.gameObject.activeSelf);
		colonyName.ClickStartNameEditing();
		Assert.True(colonyName.nameIpt.gameObject.activeSelf);
		// Surrounding spaces are trimmed, one command is recorded and the input closes.
		colonyName.OnNameEndEdit("  New Haven ");
		Assert.Equal("New Haven", me.colonyName);
		Assert.Equal("New Haven", colonyName.nameLbl.text);
		Assert.IsType<ChangeColonyNameUserCommand>(me.userCommands.Single());
		Assert.False(colonyName.nameIpt.gameObject.activeSelf);

		// A blank name changes nothing and records no second command.
		colonyName.OnNameEndEdit("   ");
		Assert.Equal("New Haven", me.colonyName);
		Assert.Single(me.userCommands);

		// Playback mode is set to REPLAY through reflection; starting an edit then leaves the
		// input closed.
		typeof(Game).GetProperty("playbackMode").SetValue(Game.instance, Game.PlaybackMode.REPLAY);
		colonyName.ClickStartNameEditing();
		Assert.False(colonyName.nameIpt.gameObject.activeSelf);
	}

	[Fact]
	public void J34_AgeOverview_TitleAndBuildingsOfTheAge()
	{
		Player me = TestScene.PlayGame();
		var panel = GameUI.instance.ageOverviewPanelUI;
		panel.Activate();
		Assert.Equal("Stone Age", panel.ageTitleLbl.text);
		// The overview switches to the medieval age while the age UI still shows the player's own
		// age.
		panel.ToggleMedievalAge(true);
		Assert.Equal("Medieval Age", panel.ageTitleLbl.text);
		var rows = ActiveRows<AgeOverviewBuildingsRowUI>(panel.rowHolder);
		Assert.Equal(new[] { "Harbour", "Blast Furnace", "Small Monument" }, rows.Select(r => r.titleLbl.text));
		Assert.Equal("Stone Age", GameUI.instance.ageUI.currentAgeLbl.text);
		// Counting one harbour in LEVEL_2 and refreshing moves the current age label to Medieval
		// Age.
		me.ageBuildingCountDict[Age.LEVEL_2][BuildingID.Harbour] = 1;
		GameUI.instance.ageUI.Refresh();
		Assert.Equal("Medieval Age", GameUI.instance.ageUI.currentAgeLbl.text);
	}

	[Fact]
	public void J35_EnergyOverview_FiguresMilitaryAndScout()
	{
		Player me = TestScene.PlayGame();
		me.energyGenerated = 30f;
		me.energyPotential = 40f;
		me.energyBalance = 12f;
		// Three residences with one unsatisfied make the happy count 2.
		me.residences.AddRange(new[] { new Building(), new Building(), new Building() });
		me.residenceUnsatisfactionCount = 1;
		var panel = GameUI.instance.energyOverviewPanelUI;
		panel.Activate();
		Assert.Equal(("12", "2", "1", "30", "40"), (panel.currentEnergyAmountLbl.text, panel.happyResidencesCountLbl.text, panel.unhappyResidencesCountLbl.text, panel.currentEnergyGenRateLbl.text, panel.potentialEnergyGenRateLbl.text));
		// Worked: the fill is generated over potential, 30 / 40 = 0.75, and because generation is
		// below potential the partial rate image shows instead of the full one.
		Assert.Equal(0.75f, panel.currentEnergyFillImg.fillAmount);
		Assert.True(panel.energyRatePartialImg.gameObject.activeSelf);
		Assert.False(panel.energyRateFullImg.gameObject.activeSelf);

		// One click raises the military to 1, records one command and updates the header.
		panel.ClickIncreaseMilitary();
		Assert.Equal(1, me.militarySize);
		Assert.IsType<IncreaseMilitarySizeUserCommand>(me.userCommands.Single());
		Assert.Equal("Military size: 1", panel.militaryHeaderLbl.text);

		// Scouting closes the panel and switches input to SCOUT mode.
		panel.ClickScout();
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(InputManager.InputMode.SCOUT, InputManager.instance.currentInputState.inputMode);
	}

	[Fact]
	public void J36_Market_PricesMoneyReputationAndFirstHelp()
	{
		Player me = PlayMarketGame();
		me.cashMoneyData.AddAmount(250f);
		me.traderData.AddReputation(150f);
		// Reputation is 150, and the first-view flag is cleared so the next open counts as the
		// first.
		ProjectRomeUser.me.hasCheckedMarketPanel = false;
		var panel = GameUI.instance.marketPanel;
		// The first open shows the help panel instead of the market and sets the flag.
		panel.Activate();
		Assert.False(panel.marketPanelUI.gameObject.activeSelf);
		Assert.True(GameUI.instance.topLeftHelpPanelUI.gameObject.activeSelf);
		Assert.True(ProjectRomeUser.me.hasCheckedMarketPanel);

		panel.marketTgl.mainTgl.isOn = true;
		var market = panel.marketPanelUI;
		Assert.True(market.gameObject.activeSelf);
		var rows = ActiveRows<MarketPanelRowUI>(market.rowHolder);
		// One row is shown for each item in the market codex.
		Assert.Equal(Game.instance.codex.marketInfo.itemInfoDict.Count, rows.Length);
		Assert.Equal("8", rows.Single(row => row.sellOnlyGrp.activeSelf).priceLbl.text);
		Assert.Equal(("Known", "15"), (market.currentReputationTitleLbl.text, market.commissionRateLbl.text));
		Assert.Equal(("Trusted", "50", "200"), (market.nextReputationTitleLbl.text, market.nextReputationCurrentAmountLbl.text, market.nextReputationTotalAmountLbl.text));
		// Worked: 150 reputation reads "Known" with 50 of 200 towards "Trusted", so progress is 50
		// / 200 = 0.25.
		Assert.Equal(0.25f, market.nextReputationProgressSld.value);
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j36");
		CoreManager.instance.LoadGame("j36");
		me = Player.me;
		panel.Activate();
		// The same figures come back after the save and load.
		Assert.Equal(("Known", "50", 0.25f), (market.currentReputationTitleLbl.text, market.nextReputationCurrentAmountLbl.text, market.nextReputationProgressSld.value));

		// Another 150 reaches "Trusted", and money becomes 250 + 50 = 300.
		me.traderData.AddReputation(150f);
		Assert.Equal("Trusted", market.currentReputationTitleLbl.text);
		me.cashMoneyData.AddAmount(50f);
		Assert.Contains("300", market.currentMoneyLbl.text);
		// The contracts toggle shows the contracts panel and hides the market.
		panel.contractsTgl.mainTgl.isOn = true;
		Assert.True(panel.contractsPanelUI.gameObject.activeSelf && !market.gameObject.activeSelf);
	}

	[Fact]
	public void J37_Contracts_ActiveAndLastTenFinished_RatePerDay_KeptBySave_RemoveOne()
	{
		TestScene.PlayGame();
		MarketData market = Game.instance.marketData;
		// Ticks in one day, used to set the expiry ticks.
		int day = GameTimeExtensions.SECONDS_PER_DAY * GameTimeExtensions.TICKS_PER_SECOND;
		market.activeContracts.Add(new MarketContract { uid = 100, title = "Open", expirationTick = 12 * day, cashMoneyReward = 500f, reputationReward = 2f, runningCosts = { new RunningCost { cost = new ItemStack(ItemID.STONE, 40), amountNeeded = 40 } } });
		market.activeContracts.Add(new MarketContract { uid = 101, title = "Short", expirationTick = 4 * day, runningCosts = { new RunningCost { cost = new ItemStack(ItemID.COAL, 10), amountNeeded = 10 } } });
		// Twelve expired contracts with uids 1–12; index 10 is then replaced by uid 11, completed
		// by player 0.
		for (int i = 1; i <= 12; i++)
		{
			market.finishedContracts.Add(new MarketContract { uid = i, status = MarketContract.Status.EXPIRED, title = "Done " + i });
		}
		market.finishedContracts[10] = new MarketContract { uid = 11, status = MarketContract.Status.COMPLETE, title = "Done 11", completedPlayerId = 0, cashMoneyReward = 75f, runningCosts = { new RunningCost { cost = new ItemStack(ItemID.IRON, 5), currentAmount = 5 } } };
		var panel = GameUI.instance.marketPanel;
		panel.Activate();
		var contracts = panel.contractsPanelUI;
		// Each row is flattened to "name|cash|reputation|completer|costs", each cost as
		// "current/target" plus " rate/d" when its rate group shows; active rows come first, then
		// finished ones.
		string[] Shown() => ActiveRows<MarketPanelContractsRowUI>(contracts.activeRowHolder).Concat(ActiveRows<MarketPanelContractsRowUI>(contracts.finishedRowHolder))
			.Select(r => string.Join("|", r.nameLbl.text, r.rewardCashMoneyLbl.text, r.rewardReputationLbl.text, r.completedDescriptionGrp.activeSelf ? r.completedPlayerNameLbl.text : "",
				string.Join(",", ActiveRows<MarketPanelContractsRowRunningCostRowUI>(r.rowHolder).Select(c => c.currentAmountLbl.text + "/" + c.targetAmountLbl.text + (c.rateGrp.activeSelf ? " " + c.avgItemRateLbl.text + "/d" : ""))))).ToArray();
		string[] shown = Shown();
		// Worked: 40 stone over 12 days reads 3.3/d and 10 coal over 4 days reads 2.5/d; the
		// finished list starts with the newest, Done 12, and the completed contract shows "Player"
		// and 5/5 with no rate.
		Assert.Equal(new[] { "Open|500|2||0/40 3.3/d", "Short|0|0||0/10 2.5/d", "Done 12|0|0||", "Done 11|75|0|Player|5/5" }, shown.Take(4));
		// Only the last ten finished contracts show, newest first, from Done 12 down to Done 3, so
		// Done 1 and Done 2 are left out.
		Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => "Done " + i), shown.Skip(2).Select(row => row.Split('|')[0]));
		// Expiry at 12 days shows "12" days left.
		Assert.Equal("12", ActiveRows<MarketPanelContractsRowUI>(contracts.activeRowHolder)[0].timeLeftLbl.text);

		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j37");
		CoreManager.instance.LoadGame("j37");
		panel.Activate();
		// Every flattened row must be the same after the load.
		Assert.Equal(shown, Shown());

		var finished = ActiveRows<MarketPanelContractsRowUI>(contracts.finishedRowHolder);
		// Removing the first finished row records one command and drops uid 12, so Done 11 moves
		// to the top.
		finished[0].ClickRemove();
		Assert.IsType<RemoveFinishedMarketContractUserCommand>(Player.me.userCommands.Single());
		Assert.DoesNotContain(Game.instance.marketData.finishedContracts, c => c.uid == 12);
		Assert.Equal("Done 11", ActiveRows<MarketPanelContractsRowUI>(contracts.finishedRowHolder).First().nameLbl.text);
	}

	[Fact]
	public void J38_Notifications_SoundLabelsTargetAndDismiss()
	{
		Player me = TestScene.PlayGame();
		var alerts = GameUI.instance.notificationsPanelUI;
		// Both parts of the stone alert are hidden at the start.
		Assert.Equal((false, false), (alerts.stoneAlertGrp.activeSelf, alerts.stoneAlertLbl.gameObject.activeInHierarchy));
		var mine = new MountainNaturalResourceMine { naturalResourceTypeId = NaturalResourceID.COAL };
		var tile = Game.instance.floorData.GetFloorTile(new FloorIntVector2(4, 3));
		mine.occupierData.mainBaseLayer = tile.layers[0];
		tile.layers[0].occupier = mine;
		// Gaining a tile that holds a coal mine raises the mine-available notification.
		me.ProcessGainedTile(tile);
		Notification2 notification = me.notifications2.Single(n => n.type == Notification2.Type.MOUNTAIN_NATURAL_RESOURCE_MINE_AVAILABLE);

		// Notes the log length so that only the sound played when the row activates is checked.
		int logStart = MasterAudio.log.Count;
		var row = ResourceSingleton<AssetPoolManager>.Instance.Get<NotificationItemUI>();
		row.Init(notification);
		row.Activate(GameUI.instance.transform);
		Assert.Equal("play Notification_MOUNTAIN_NATURAL_RESOURCE_MINE_AVAILABLE", MasterAudio.log.Skip(logStart).Single());
		Assert.Equal("Mine site found", row.titleLbl.text);
		Assert.Equal("A mountain mine site is now in your territory.", row.bodyLbl.text);

		// A left press moves the camera to the mine's tile (4,3); a right press dismisses the
		// notification.
		row.OnPointerDown(new PointerEventData { button = PointerEventData.InputButton.Left });
		Assert.Equal(new Vector3(4f, 3f, 0f), CameraManager.instance.cam.transform.position);
		row.OnPointerDown(new PointerEventData { button = PointerEventData.InputButton.Right });
		Assert.DoesNotContain(notification, me.notifications2);

		var fixedRow = new GameObject("fixed").AddComponent<FixedNotificationItemUI>();
		// A fixed LowStone row uses the stone resource icon.
		fixedRow.Init(FixedNotificationItemUI.Type.LowStone);
		Assert.Equal("NaturalResourceID_STONE", fixedRow.iconImg.sprite.name);
	}

	[Fact]
	public void J39_ProductionWidgets_IconAmountAndRates()
	{
		Player me = TestScene.PlayGame();
		// Worked: a 30 production-time cycle runs twice a day in these figures, so 2 coal per
		// cycle reads 4.0/day and 1 iron reads 2.0/day.
		var info = new BuildingProductionDataInfo { productionTime = 30f };
		var coal = new BuildingProductionRequirement { itemTypeId = ItemID.COAL, amount = 2 };
		info.requirements.Add(coal);
		var iron = new ItemStack(ItemID.IRON, 1);
		info.outputs.Add(iron);

		var item = new GameObject("item").AddComponent<ProductionItemUI>();
		item.Init(coal);
		Assert.Equal(("ItemID_COAL", "2"), (item.iconImg.sprite.name, item.amountLbl.text));
		// A natural resource requirement shows its icon without an amount; an individual one uses
		// the same icon naming.
		item.Init(new BuildingProductionRequirement { naturalResourceTypeId = NaturalResourceID.STONE });
		Assert.Equal("NaturalResourceID_STONE", item.iconImg.sprite.name);
		Assert.False(item.amountLbl.gameObject.activeSelf);
		item.Init(new BuildingProductionRequirement { individualNaturalResourceTypeId = NaturalResourceID.COAL });
		Assert.Equal("NaturalResourceID_COAL", item.iconImg.sprite.name);

		var input = new GameObject("input").AddComponent<ProductionInfoGraphInputItemUI>();
		input.Activate(info, coal, null);
		Assert.Equal(("4.0/day", "2"), (input.rateLbl.text, input.amountLbl.text));
		// A fuel requirement given by category shows its daily rate and the category icon.
		input.Activate(null, null, new BuildingFuelConsumptionRequirement { itemCategory = Item.Category.WATER, usageRatePerDay = 1.5f });
		Assert.Equal(("1.5/day", "Category_WATER"), (input.rateLbl.text, input.rateItemIconImg.sprite.name));

		var output = new GameObject("output").AddComponent<ProductionInfoGraphOutputItemUI>();
		output.Init(BuildingID.Blast_Furnace, info, iron);
		Assert.Equal(("2.0/day", "x1"), (output.rateLbl.text, output.amountLbl.text));
	}

	[Fact]
	public void J47_Tooltip_EntityStatesAndMilitarySection()
	{
		TestScene.PlayGame();
		var tooltip = Tooltip2UI.instance;
		// A finished workshop at (2,4) shows only its name, with no sub label and no military
		// section.
		TestScene.Place(new Building { typeId = BuildingID.Workshop }, 2, 4);
		TestScene.PointAt(2, 4);
		// One frame runs before the first check; after that each PointAt is read straight away.
		StandIn.Frame();
		Assert.True(tooltip.content.activeSelf);
		Assert.Equal("Workshop", tooltip.mainLabel.text);
		Assert.False(tooltip.subLabel.gameObject.activeSelf || tooltip.extraBuildingMilitaryUI.gameObject.activeSelf);
		// Pointing at an empty tile hides the tooltip.
		TestScene.PointAt(2, 6);
		Assert.False(tooltip.content.activeSelf);
		TestScene.PointAt(5, 5);
		Assert.Equal("Headquarters", tooltip.mainLabel.text);
		TestScene.PointAt(4, 1);
		Assert.Equal(("Tree", ""), (tooltip.mainLabel.text, tooltip.subLabel.text));

		// A sleeping unit reads "Idle", and destroying the entity under the pointer hides the
		// tooltip.
		var worker = TestScene.Place(new Unit { isSleeping = true }, 3, 4);
		TestScene.PointAt(3, 4);
		Assert.Equal("Idle", tooltip.subLabel.text);
		Game.instance.DestroyEntity(worker);
		Assert.False(tooltip.content.activeSelf);

		// Invalid sculpt shows the corner text on the invalid colour; after Deactivate, side mode
		// shows again.
		tooltip.Activate(InputSculptState.SculptMode.CORNER, Tooltip2UI.State.INVALID_SCULPT);
		Assert.Equal("CAN'T SCULPT CORNER", tooltip.mainLabel.text);
		Assert.Equal(tooltip.invalidColour, tooltip.backgroundImg.color);
		tooltip.Deactivate();
		tooltip.Activate(InputSculptState.SculptMode.SIDE, Tooltip2UI.State.INVALID_SCULPT);
		Assert.True(tooltip.content.activeSelf);
		// A message given every frame with a show delay (as a scene sets it) shows once the delay is over.
		TestScene.PointAt(2, 6);
		tooltip.delay = 0.2f;
		// Activate is repeated on six frames with the 0.2 delay, and by the end the message shows.
		for (int i = 0; i < 6; i++)
		{
			tooltip.Activate("", Tooltip2UI.State.COMPLETE_PATH);
			StandIn.Frame();
		}
		Assert.True(tooltip.content.activeSelf);
		Assert.Equal("Complete path", tooltip.mainLabel.text);

		// A watchtower under construction shows the military section with a single "Under
		// construction" row.
		TestScene.Place(new Building { typeId = BuildingID.Watchtower, constructionData = new BuildingConstructionData() }, 1, 4);
		TestScene.PointAt(1, 4);
		Assert.True(tooltip.extraBuildingMilitaryUI.gameObject.activeSelf);
		Assert.Equal("Under construction", tooltip.extraBuildingMilitaryUI.activeRowItems.Single().statusLbl.text);
		// The section sits in the tooltip's extras holder; a temporary watchtower hides the holder.
		var extras = new GameObject("extras").transform;
		extras.SetParent(tooltip.content.transform);
		tooltip.extraBuildingMilitaryUI.transform.SetParent(extras);
		TestScene.Place(new Building { typeId = BuildingID.Watchtower, state = Building.State.TEMPORARY }, 2, 6);
		TestScene.PointAt(2, 6);
		Assert.False(extras.gameObject.activeSelf);
		// Pointing back at that watchtower makes the section active in the hierarchy again, so the
		// holder is shown once more.
		TestScene.PointAt(1, 4);
		Assert.True(tooltip.extraBuildingMilitaryUI.gameObject.activeInHierarchy);
	}
}

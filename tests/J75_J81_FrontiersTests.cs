/*
 * Tests the frontiers window and the host-multiplayer victory condition group rows, the frontier
 * tests each against a local game server started for that test alone. Frontiers and scores are
 * posted to the server over HTTP, then the scene is built so it fetches them, then the window is
 * opened and its cards are read. Scores travel as int.MaxValue minus the cash, so more cash gives
 * a smaller number and ranks higher, as times do. The victory condition tests build one row
 * through GroupRow and check what reached disk by reloading the profile in SavedGroup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using MiroRix.UI;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class J75_J81_FrontiersTests
{
	/// <summary>The id of the frontier of the month this many months from today's.</summary>
	static string Id(int months) => "frontier_" + DateTime.UtcNow.AddMonths(months).ToString("yyyyMM");

	/// <summary>
	/// Seed 11 is checked again once the frontier is played. A nonzero tickLimit is what makes the
	/// tests treat a frontier as scored rather than raced, and it is copied into the map settings
	/// too. minBundle equals the running bundle, so the frontier can be played unless a test raises
	/// it.
	/// </summary>
	static CoreManager.ServerFrontier Frontier(int months, int tickLimit = 0)
	{
		return new CoreManager.ServerFrontier
		{
			id = Id(months),
			tickLimit = tickLimit,
			minBundle = ProjectRomeSettings.Instance.bundleVersion,
			settings = new MapGenerationSettings { seed = 11, tickLimit = tickLimit },
		};
	}

	/// <summary>
	/// Puts the frontiers and scores on the server stand-in, builds the scene (which fetches the
	/// current frontiers and loads the profile) and opens the frontiers window (which fetches their
	/// boards).
	/// </summary>
	static FrontiersWindow Open(Servers.GameServer server, CoreManager.ServerFrontier[] frontiers, CoreManager.ServerFrontier[] archive = null, params (string rankingsId, string score)[] scores)
	{
		// The URL must be set before TestScene.Build, because building the scene fetches the
		// frontiers from it; WithServer puts the old value back afterwards.
		ProjectRomeSettings.Instance.serverBaseUrl = server.baseUrl;
		// Each post blocks on .Result so everything is on the server before the scene fetches, and
		// EnsureSuccessStatusCode turns a rejected post into an exception during setup.
		using (var http = new HttpClient())
		{
			foreach (var frontier in frontiers)
				http.PostAsync(server.baseUrl + "frontiers", new StringContent(JsonConvert.SerializeObject(frontier))).Result.EnsureSuccessStatusCode();
			foreach (var frontier in archive ?? new CoreManager.ServerFrontier[0])
				http.PostAsync(server.baseUrl + "frontiers/archive", new StringContent(JsonConvert.SerializeObject(frontier))).Result.EnsureSuccessStatusCode();
			// Every board gets a rival entry at int.MaxValue - 9000 (cash 9000) before the
			// player's. A player score of int.MaxValue - 4500 is larger, so the player ranks #2.
			foreach (var (rankingsId, score) in scores)
			{
				http.PostAsync(server.baseUrl + "scores/" + rankingsId, new StringContent("{\"Name\":\"Bo\",\"Score\":\"" + (int.MaxValue - 9000) + "\"}")).Result.EnsureSuccessStatusCode();
				http.PostAsync(server.baseUrl + "scores/" + rankingsId, new StringContent("{\"Name\":\"Player\",\"Score\":\"" + score + "\"}")).Result.EnsureSuccessStatusCode();
			}
		}
		// Two frames let the scene finish fetching frontiers and loading the profile, and one
		// frame after opening lets the window fetch its boards.
		TestScene.Build();
		StandIn.Frames(2);
		var window = WindowManager.instance.OpenWindow<FrontiersWindow>();
		StandIn.Frame();
		return window;
	}

	static void WithServer(Action<Servers.GameServer> test)
	{
		// The reset runs before the server starts, so each test begins from the same fixture
		// state.
		WorkshopFixture.Reset();
		var server = new Servers.GameServer().Start();
		// Open overwrites this shared setting, so it is captured here and restored in the finally
		// block even when the test throws.
		string baseUrl = ProjectRomeSettings.Instance.serverBaseUrl;
		try
		{
			test(server);
		}
		finally
		{
			ProjectRomeSettings.Instance.serverBaseUrl = baseUrl;
			server.Stop();
		}
	}

	static FrontiersWindowFrontierHeaderRowUI[] Cards(FrontiersWindow window)
	{
		// GetComponentsInChildren returns cards in hierarchy order, which is the order the window
		// lists them in.
		return window.rowHolder.GetComponentsInChildren<FrontiersWindowFrontierHeaderRowUI>();
	}

	[Fact]
	public void J75_StartedFrontiersListed_NewestSeen_ArchiveRowUntilLoaded()
	{
		WithServer(server =>
		{
			// The frontiers are posted out of order. Only started ones are listed, newest first,
			// so next month's is left out. Only the current one is marked seen, and the mark is
			// saved to user.json. The archive row shows its load group until it is clicked.
			var window = Open(server, new[] { Frontier(-1), Frontier(1), Frontier(0) });

			Assert.Equal(new[] { Id(0).ToFrontierTitle(), Id(-1).ToFrontierTitle() }, Cards(window).Select(card => card.activeTitleLbl.text));
			Assert.Equal(new[] { Id(0) }, ProjectRomeUser.me.seenFrontierIds);
			Assert.Contains(Id(0), File.ReadAllText(Path.Combine(TestScene.DataPath, "user.json")));
			var loadRow = window.rowHolder.GetComponentInChildren<FrontiersWindowLoadArchiveRowUI>();
			Assert.True(loadRow.loadGrp.activeSelf);
			Assert.False(loadRow.loadingGrp.activeSelf);
		});
	}

	[Fact]
	public void J76_CardShowsTimeLeftRulesMapBestAndRank_EndedLook()
	{
		WithServer(server =>
		{
			var active = Frontier(0);
			// Each override below should switch its own rule row on. No mod with the id
			// "Local_gone" is set up, so its row reads "Unknown mod".
			active.settings.victoryConditions.Add(new ScenarioVictoryConstructBuildingsInfo { amount = 2 });
			active.settings.sizeType = (MapGenerationSettings.SizeType)1;
			active.playerSettings = new PlayerOverridesInfo { startingMoney = 500 };
			active.techSettings = new CoreManager.ServerFrontier.TechSettings { overrideTechs = { new TechOverrideTechInfo() } };
			active.buildingSettings = new CoreManager.ServerFrontier.BuildingSettings { overrideBuildings = { new BuildingOverrideBuildingInfo() } };
			active.isTerritoryDisabled = true;
			active.monumentBoostMultiplier = 2;
			active.modIds = new[] { "Local_gone" };
			var ended = Frontier(-1, 36000);
			ended.settings.victoryMeasurements.Add(new ScenarioVictoryMeasurementCashMoneyInfo());
			// The best time goes in under the rankings id and is saved before Open, so the profile
			// that building the scene loads already holds it.
			ProjectRomeUser.me.bestFrontierTimes[active.id.ToFrontierRankingsId()] = 3000;
			ProjectRomeUser.me.Save();
			var window = Open(server, new[] { active, ended }, null, (ended.id.ToFrontierRankingsId(), (int.MaxValue - 4500).ToString()));
			var cards = Cards(window);
			var card = cards[0];

			TimeSpan left = active.id.ToFrontierEndDateTime() - DateTime.UtcNow;
			// The expected label depends on how far the month's end is: more than 7 days shows
			// nothing, 2 to 7 days shows e.g. "5 days left", and nearer than that the card's own
			// text is accepted.
			Assert.Equal(left.Days > 7 ? "" : left.Days > 1 ? left.Days + " days left" : card.timeLeftLbl.text, card.timeLeftLbl.text);
			Assert.True(card.headerActiveGrp.activeSelf && !card.headerEndedGrp.activeSelf);
			Assert.Equal(new[] { active.settings.victoryConditions[0].GetDescription() }, card.victoryConditionRowHolder.GetComponentsInChildren<FrontierVictoryConditionRowUI>().Select(row => row.nameText.text));
			Assert.Empty(card.victoryConditionRowHolder.GetComponentsInChildren<FrontierTimeLimitRowUI>());
			Assert.Equal("Starting cash: $500", card.playerSettingStartingMoneyRowUI.mainTxt.text);
			Assert.True(card.someTechPreresearchedRowUI.gameObject.activeSelf && card.someBuildingsDisabledRowUI.gameObject.activeSelf && card.territoryDisabledRowUI.gameObject.activeSelf);
			Assert.Equal("Monuments boosted x2", card.monumentBoostMultiplierRowUI.mainTxt.text);
			Assert.Equal("Unknown mod", card.modRowUI.mainTxt.text);
			Assert.Equal(new[] { "Medium (32 x 32)", "Temperate", "Normal water", "Normal natural resources" }, new[] { card.sizeValueLbl, card.biomeValueLbl, card.waterValueLbl, card.naturalResourcesValueLbl }.Select(lbl => lbl.text));
			// The active frontier has no board entry for the player, so its rank shows "-".
			Assert.Equal(("My best time", 3000.FormatGameTimeWordy(), "-"), (card.bestTimeLbl.text, card.bestTimeValueLbl.text, card.myRankLbl.text));

			card = cards[1];
			Assert.True(card.headerEndedGrp.activeSelf && !card.headerActiveGrp.activeSelf);
			Assert.Equal(Id(-1).ToFrontierTitle(), card.endedTitleLbl.text);
			Assert.Equal(new[] { "Time limit: " + 36000.FormatGameTimeRoundedWordy() }, card.victoryConditionRowHolder.GetComponentsInChildren<FrontierTimeLimitRowUI>().Select(row => row.nameText.text));
			Assert.Equal(new[] { "Cash balance" }, card.victoryConditionRowHolder.GetComponentsInChildren<FrontierVictoryMeasurementRowUI>().Select(row => row.nameText.text));
			Assert.False(card.playerSettingStartingMoneyRowUI.gameObject.activeSelf || card.someTechPreresearchedRowUI.gameObject.activeSelf || card.someBuildingsDisabledRowUI.gameObject.activeSelf
				|| card.territoryDisabledRowUI.gameObject.activeSelf || card.monumentBoostMultiplierRowUI.gameObject.activeSelf || card.modRowUI.gameObject.activeSelf);
			// The ended frontier's stored score int.MaxValue - 4500 shows as "$4500" and ranks #2
			// behind the rival.
			Assert.Equal(("My best score", "$4500", "#2"), (card.bestTimeLbl.text, card.bestTimeValueLbl.text, card.myRankLbl.text));
		});
	}

	[Fact]
	public void J76_CompletedFrontierKeepsItsBestResultForTheCard()
	{
		WithServer(server =>
		{
			var race = Frontier(0);
			race.settings.victoryConditions.Add(new ScenarioVictoryCashMoneyBalanceInfo { targetAmount = 100 });
			var scored = Frontier(-1, 36000);
			scored.settings.victoryMeasurements.Add(new ScenarioVictoryMeasurementCashMoneyInfo());
			// Best results are cleared and saved so that both cards start empty and every best
			// found later comes from play.
			ProjectRomeUser.me.bestFrontierTimes.Clear();
			ProjectRomeUser.me.Save();
			var cards = Cards(Open(server, new[] { race, scored }));

			// The race is won when the periodic victory check finds the condition met.
			cards[0].ClickPlay();
			// Frames let the started game set itself up before cash is added.
			StandIn.Frames(5);
			// Cash reaches the 100 target, and the recheck action is run directly instead of
			// waiting for the periodic one.
			Player.me.cashMoneyData.AddAmount(100);
			Player.me.ProcessAction((int)Player.Action.Recheck_Victory_Conditions);
			int tick = Game.instance.gameTick;
			Assert.Equal(tick, ProjectRomeUser.me.GetBestFrontierTime(race.id.ToFrontierRankingsId()));

			// The scored frontier ends when its time is up, with the measured cash.
			Cards(WindowManager.instance.OpenWindow<FrontiersWindow>())[1].ClickPlay();
			// This sets cash to exactly 700 whatever the starting amount: with 500 in hand it adds
			// 200.
			Player.me.cashMoneyData.AddAmount(700 - Player.me.cashMoneyData.GetAmount());
			Player.me.ProcessAction((int)Player.Action.Game_Time_Up);
			// Time up stores the measured cash as int.MaxValue - 700, so a smaller stored value is
			// better, as it is for times.
			Assert.Equal(int.MaxValue - 700, ProjectRomeUser.me.GetBestFrontierTime(scored.id.ToFrontierRankingsId()));

			cards = Cards(WindowManager.instance.OpenWindow<FrontiersWindow>());
			Assert.Equal((tick.FormatGameTimeWordy(), "$700"), (cards[0].bestTimeValueLbl.text, cards[1].bestTimeValueLbl.text));
			Assert.Contains((int.MaxValue - 700).ToString(), File.ReadAllText(Path.Combine(TestScene.DataPath, "user.json")));
		});
	}

	[Fact]
	public void J77_LoadArchive_LoadingThenArchivedFrontiers()
	{
		WithServer(server =>
		{
			// Archived frontiers are posted to their own endpoint and are not fetched until the
			// load row is clicked.
			var window = Open(server, new[] { Frontier(0) }, new[] { Frontier(-3), Frontier(-2) });
			var loadRow = window.rowHolder.GetComponentInChildren<FrontiersWindowLoadArchiveRowUI>();
			loadRow.ClickLoad();

			// The click switches to the loading group at once. After one frame the archived cards
			// follow the current one, newest first, and the load row is gone.
			Assert.False(loadRow.loadGrp.activeSelf);
			Assert.True(loadRow.loadingGrp.activeSelf);
			StandIn.Frame();
			Assert.Equal(new[] { Id(0), Id(-2), Id(-3) }.Select(id => id.ToFrontierTitle()), Cards(window).Select(card => card.endedTitleLbl.text));
			Assert.Null(window.rowHolder.GetComponentInChildren<FrontiersWindowLoadArchiveRowUI>());
		});
	}

	[Fact]
	public void J78_PlayStartsTheFrontier_OldBuildAlerted_ReplayAsksFirst()
	{
		WithServer(server =>
		{
			var current = Frontier(0);
			current.settings.modIds.Add("Local_pack");
			var tooNew = Frontier(-1);
			// A minBundle one above the running bundle must block play with an alert and leave the
			// game unstarted.
			tooNew.minBundle = ProjectRomeSettings.Instance.bundleVersion + 1;
			var window = Open(server, new[] { current, tooNew });
			var cards = Cards(window);

			cards[1].ClickPlay();
			var alert = WindowManager.instance.GetComponentInChildren<AlertWindow>();
			Assert.Equal("This frontier needs a newer version of the game.", alert.messageLbl.text);
			Assert.False(CoreManager.instance.IsInGame());
			alert.ClickClose();

			cards[0].ClickPlay();
			Assert.True(CoreManager.instance.IsInGame());
			// Seed 11 comes from Frontier, and the mod id added to the map settings becomes the
			// game's active mod list.
			Assert.Equal((current.id, 11), (Game.instance.activeFrontierId, Game.instance.settings.seed));
			Assert.Equal(new[] { "Local_pack" }, Game.instance.activeModIds);

			// The game is kept so the test can show that replay waits for the answer before it
			// starts a new game.
			Game game = Game.instance;
			cards[0].ClickReplay();
			var ask = WindowManager.instance.GetComponentInChildren<AlertWindow>();
			Assert.Equal("Play this frontier again? Your best result stays.", ask.messageLbl.text);
			Assert.Same(game, Game.instance);
			ask.ClickYes();
			Assert.NotSame(game, Game.instance);
			Assert.Equal(current.id, Game.instance.activeFrontierId);
		});
	}

	[Fact]
	public void J79_RankingsOpensWithTheFrontierAndScoreMode()
	{
		WithServer(server =>
		{
			var window = Open(server, new[] { Frontier(0), Frontier(-1, 36000) });
			var cards = Cards(window);

			// A frontier with no tick limit opens its rankings by best time; one with a limit of
			// 36000 opens by score.
			cards[0].ClickRankings();
			var rankings = (RankingsWindow)WindowManager.instance.currentWindow;
			Assert.Equal((Id(0), RankingsWindow.FrontierScoreMode.BEST_TIME), (rankings.rankingsParams.frontierId, rankings.rankingsParams.frontierScoreMode));
			cards[1].ClickRankings();
			rankings = (RankingsWindow)WindowManager.instance.currentWindow;
			Assert.Equal((Id(-1), RankingsWindow.FrontierScoreMode.SCORE), (rankings.rankingsParams.frontierId, rankings.rankingsParams.frontierScoreMode));
		});
	}

	/// <summary>
	/// The profile's host settings for the official map (its construct goal as the first group), a
	/// second group (most cash) as the host window adds it, and the first group's row with a cash
	/// goal added through the create window, drawn again as the list window does.
	/// </summary>
	static HostMultiplayerVictoryConditionGroupRowUI GroupRow()
	{
		// Each call rebuilds the scene, so the row starts from a fresh profile.
		WorkshopFixture.Reset();
		TestScene.Build();
		var settings = ProjectRomeUser.me.multiplayerGameSettings;
		var choose = WindowManager.instance.OpenWindow<HostMultiplayerChooseScenarioWindow>(new HostMultiplayerChooseScenarioWindowParams { multiplayerGameSettings = settings });
		StandIn.Frames(3);
		// With the official filter on, Single requires exactly one scenario row and throws
		// otherwise.
		choose.OnToggleFilterOfficial(true);
		choose.resolutionRowHolder.GetComponentsInChildren<PlaySandboxChooseScenarioRowUI>().Single().Click();
		var groups = settings.victoryConditionGroups;
		// The second group goes straight into the settings list, so the first group's row has
		// another group beside it.
		groups.Add(new ScenarioVictoryConditionGroup { victoryConditionInfos = { new ScenarioVictoryMostCashMoneyInfo() } });
		var row = ResourceSingleton<AssetPoolManager>.Instance.Get<HostMultiplayerVictoryConditionGroupRowUI>();
		row.Init(groups.Count, groups, groups[0], false, true);
		row.Activate(WindowManager.instance.transform);
		// Adding opens the create window, and confirming a cash balance goal there appends it to
		// the first group.
		row.ClickAdd();
		((CreateVictoryConditionWindow)WindowManager.instance.currentWindow).ClickConfirm(ScenarioVictoryID.Cash_Money_Balance);
		// Init runs again so the row redraws with the condition just added.
		row.Init(groups.Count, groups, groups[0], false, true);
		return row;
	}

	static HostMultiplayerVictoryConditionGroupRowEntryRowUI[] Entries(HostMultiplayerVictoryConditionGroupRowUI row)
	{
		return row.rowHolderTfm.GetComponentsInChildren<HostMultiplayerVictoryConditionGroupRowEntryRowUI>();
	}

	/// <summary>The first group as the saved profile holds it.</summary>
	static List<ScenarioVictoryConditionInfo> SavedGroup()
	{
		// Loading replaces ProjectRomeUser.me, so the live profile is kept and put back. The row
		// and the tests still point at it while they read the reloaded copy.
		ProjectRomeUser me = ProjectRomeUser.me;
		ProjectRomeUser.Load();
		var saved = ProjectRomeUser.me.multiplayerGameSettings.victoryConditionGroups[0].victoryConditionInfos;
		ProjectRomeUser.me = me;
		return saved;
	}

	[Fact]
	public void J80_GroupListsConditionsWithAnd_AddEditRemove()
	{
		var row = GroupRow();
		var group = row.victoryConditionGroup;

		Assert.IsType<ManageVictoryConditionsWindow>(WindowManager.instance.currentWindow);
		Assert.IsType<ScenarioVictoryCashMoneyBalanceInfo>(SavedGroup()[1]);
		// Two conditions give one "and" separator row between them.
		Assert.Equal(new[] { "Build 1 Small Monument", "Have $1,000 in cash" }, Entries(row).Select(entry => entry.titleTxt.text));
		Assert.Single(row.rowHolderTfm.GetComponentsInChildren<HostMultiplayerVictoryConditionGroupRowEntryAndRowUI>());
		Assert.True(row.addVictoryConditionBtn.gameObject.activeSelf && row.removeBtn.activeSelf && !row.emptyMessageGrp.activeSelf);
		row.ClickAdd();
		// The group is not under a time limit, so the create window is not opened in time-limit
		// mode, and the profile records which group is being edited.
		Assert.False(((CreateVictoryConditionWindow)WindowManager.instance.currentWindow).param.isTimeLimit);
		Assert.Same(group, ProjectRomeUser.me.currentEditingVictoryConditionGroup);

		Entries(row)[0].ClickEdit();
		StandIn.Frame();
		Assert.NotNull(((EditVictoryConditionWindow)WindowManager.instance.currentWindow).rowHolderTfm.GetComponentInChildren<EditVictoryConstructBuildingConditionRowUI>());

		HostMultiplayerVictoryConditionGroupRowUI removed = null;
		row.onRemove += r => removed = r;
		// Removing one of two conditions keeps the group and does not fire onRemove. Removing the
		// last one fires it with this row and leaves the saved group empty.
		Entries(row)[1].ClickRemove();
		Assert.Equal(new[] { group.victoryConditionInfos[0].GetDescription() }, Entries(row).Select(entry => entry.titleTxt.text));
		Assert.Empty(row.rowHolderTfm.GetComponentsInChildren<HostMultiplayerVictoryConditionGroupRowEntryAndRowUI>());
		Assert.Null(removed);
		Assert.IsType<ScenarioVictoryConstructBuildingsInfo>(SavedGroup().Single());

		Entries(row)[0].ClickRemove();
		Assert.Same(row, removed);
		Assert.Empty(SavedGroup());
	}

	[Fact]
	public void J80_AddOfferedBelowThree_AndOnlyToAnEmptyGroupUnderATimeLimit()
	{
		var row = GroupRow();
		var group = row.victoryConditionGroup;
		// With a third condition the add button is hidden, since adding is offered only below
		// three.
		group.victoryConditionInfos.Add(new ScenarioVictoryDominationInfo());
		row.Init(2, null, group, false, true);
		Assert.False(row.addVictoryConditionBtn.gameObject.activeSelf);

		group.victoryConditionInfos.RemoveAt(2);
		// Under a time limit, a group that holds a condition offers neither add nor remove. Once
		// emptied, it offers add and shows the empty message.
		ProjectRomeUser.me.multiplayerGameSettings.timeLimitInMonths = 3;
		row.Init(1, null, group, true, true);
		Assert.False(row.addVictoryConditionBtn.gameObject.activeSelf || row.removeBtn.activeSelf);
		group.victoryConditionInfos.Clear();
		row.Init(1, null, group, true, true);
		Assert.True(row.addVictoryConditionBtn.gameObject.activeSelf && row.emptyMessageGrp.activeSelf);
	}

	[Fact]
	public void J81_EditConditionChangesItSavesAndReturns_CloseLeavesIt()
	{
		var row = GroupRow();
		var construct = (ScenarioVictoryConstructBuildingsInfo)row.victoryConditionGroup.victoryConditionInfos[0];

		Entries(row)[0].ClickEdit();
		var window = (EditVictoryConditionWindow)WindowManager.instance.currentWindow;
		var buildingRow = window.rowHolderTfm.GetComponentInChildren<EditVictoryConstructBuildingConditionRowUI>();
		Assert.Equal("1", buildingRow.amountInputField.text);
		// An amount of 0 is refused and the edit window stays open; 4 is accepted, and "next
		// building" moves the type on to Fishing_Station.
		buildingRow.amountInputField.text = "0";
		buildingRow.ClickConfirm();
		Assert.Same(window, WindowManager.instance.currentWindow);
		buildingRow.amountInputField.text = "4";
		buildingRow.ClickNextBuilding();
		buildingRow.ClickConfirm();
		Assert.IsType<ManageVictoryConditionsWindow>(WindowManager.instance.currentWindow);
		Assert.Equal((4, BuildingID.Fishing_Station), (construct.amount, construct.buildingTypeId));

		Entries(row)[1].ClickEdit();
		window = (EditVictoryConditionWindow)WindowManager.instance.currentWindow;
		var cashRow = window.rowHolderTfm.GetComponentInChildren<EditVictoryCashMoneyBalanceConditionRowUI>();
		cashRow.amountInputField.text = "2500";
		cashRow.ClickConfirm();
		Assert.IsType<ManageVictoryConditionsWindow>(WindowManager.instance.currentWindow);
		var saved = SavedGroup();
		// The saved profile holds the edited construct goal and the cash target as the float 2500.
		Assert.Equal((4, BuildingID.Fishing_Station, 2500f), (((ScenarioVictoryConstructBuildingsInfo)saved[0]).amount, ((ScenarioVictoryConstructBuildingsInfo)saved[0]).buildingTypeId, ((ScenarioVictoryCashMoneyBalanceInfo)saved[1]).targetAmount));

		Entries(row)[1].ClickEdit();
		window = (EditVictoryConditionWindow)WindowManager.instance.currentWindow;
		// Closing drops the typed 7, so the condition keeps its confirmed 2500.
		window.rowHolderTfm.GetComponentInChildren<EditVictoryCashMoneyBalanceConditionRowUI>().amountInputField.text = "7";
		window.ClickClose();
		Assert.IsType<ManageVictoryConditionsWindow>(WindowManager.instance.currentWindow);
		Assert.Equal(2500f, ((ScenarioVictoryCashMoneyBalanceInfo)row.victoryConditionGroup.victoryConditionInfos[1]).targetAmount);
	}
}

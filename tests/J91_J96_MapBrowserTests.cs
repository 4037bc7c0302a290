/*
 * Drives the Workshop scenario browser end to end against a seeded Workshop. Each test resets
 * WorkshopFixture, builds the scene, seeds items through WorkshopFixture and SteamUGC, opens the
 * browser, and then acts only through the window's and panel's click handlers, asserting on labels
 * and active groups. Open, Titles and Select are the shared helpers. Select always hands back the
 * window's single scenarioBrowserPanel, so one panel object is reused for every selection in a
 * test. Seeding comes before Open, and later changes to Workshop state are followed by a refresh,
 * a new selection or further frames before anything is asserted.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using MiroRix.UI;
using Steamworks;
using UnityEngine;
using Xunit;

public class J91_J96_MapBrowserTests
{
	/// <summary>
	/// Builds scenario content from the SCENARIO_B resource with a plain text replace of its exact
	/// title line, which swaps the title and inserts a bundleVersion field right after it. If the
	/// resource's title line differs even in spacing, nothing is replaced and the content keeps its
	/// own title with no bundleVersion. Example: Scenario("Far Future", 999999) gives a title of
	/// Far Future followed by a bundleVersion of 999999.
	/// </summary>
	static string Scenario(string title, int bundleVersion = 0)
	{
		string json = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Scenarios", "SCENARIO_B.json"));
		return json.Replace("\"title\": \"First Landing\",", "\"title\": \"" + title + "\", \"bundleVersion\": " + bundleVersion + ",");
	}

	/// <summary>
	/// Returns only after StandIn.Frames(3), so callers never read the window on the frame it was
	/// opened.
	/// </summary>
	static ScenarioBrowserWindow Open()
	{
		var window = WindowManager.instance.OpenWindow<ScenarioBrowserWindow>();
		StandIn.Frames(3);
		return window;
	}

	/// <summary>
	/// Reads titles from every ScenarioBrowserRowUI under contents in hierarchy order, so comparing
	/// the array checks both which rows passed the filters and their sort order. No rows gives an
	/// empty array.
	/// </summary>
	static string[] Titles(ScenarioBrowserWindow window)
	{
		return window.contents.GetComponentsInChildren<ScenarioBrowserRowUI>().Select(row => row.titleLbl.text).ToArray();
	}

	/// <summary>
	/// Single throws unless exactly one row carries the title, so every selection also asserts that
	/// the title is listed once. The returned panel is the same object whichever row was clicked.
	/// </summary>
	static ScenarioBrowserPanel Select(ScenarioBrowserWindow window, string title)
	{
		window.contents.GetComponentsInChildren<ScenarioBrowserRowUI>().Single(row => row.titleLbl.text == title).ClickSelect();
		return window.scenarioBrowserPanel;
	}

	[Fact]
	public void J91_OpensOnFeaturedWithTheFeaturedMaps()
	{
		// Only the first two featured ids get Workshop items, so the third featured slot has
		// nothing behind it.
		WorkshopFixture.Reset();
		TestScene.Build();
		ulong[] featured = ResourceSingleton<ProjectRomeSettings>.Instance.featuredWorkshopMapIds;
		WorkshopFixture.Item(featured[0], "High Ridge", "Map");
		WorkshopFixture.Item(featured[1], "Twin Bays", "Map");
		// Details fetched by an earlier test's browser, before these items were on the Workshop, are fetched again.
		featured.ToList().ForEach(ResourceSingleton<WorkshopManager>.Instance.QueryItem);
		var window = Open();

		// On open the browser shows the featured group alone; the header, list and page footer
		// stay hidden until a search type is chosen.
		Assert.True(window.featuredGrp.activeSelf);
		Assert.False(window.headerGrp.activeSelf || window.scrollListGrp.activeSelf || window.footerPageInfoGrp.activeSelf);
		// The third item UI has no seeded item, so its name is empty, and clicking it below leaves
		// the panel name empty, whereas clicking the second item fills the panel.
		Assert.Equal(new[] { "High Ridge", "Twin Bays", "" }, window.featuredItemUIs.Select(item => item.nameText.text));
		// Ann comes from WorkshopFixture.Item, because no author is passed here.
		Assert.Equal("Ann", window.featuredItemUIs[0].authorText.text);
		window.featuredItemUIs[2].Click();
		Assert.Equal("", window.scenarioBrowserPanel.nameText.text);
		window.featuredItemUIs[1].Click();
		Assert.True(window.scenarioBrowserPanel.gameObject.activeSelf);
		Assert.Equal("Twin Bays", window.scenarioBrowserPanel.nameText.text);
	}

	[Fact]
	public void J92_SearchAllFavouritesAndSubscribed_ByPlayersSortAndPage()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		// Seeds two tagged maps, a map whose metadata has a bundleVersion of 999999, and an item
		// tagged Mod.
		SteamUGC.Item calm = WorkshopFixture.Item(903, "Calm Waters", "Map", created: 3000);
		calm.Tags.Add("Peaceful");
		calm.VotesUp = 5;
		SteamUGC.SaveItem(calm);
		SteamUGC.Item war = WorkshopFixture.Item(904, "War Isles", "Map", created: 2000);
		war.Tags.Add("Military");
		SteamUGC.SaveItem(war);
		WorkshopFixture.Item(905, "Future Coast", "Map", "{\"bundleVersion\":999999,\"playerCount\":1}", created: 4000);
		WorkshopFixture.Item(906, "Calm Mod", "Mod");
		var window = Open();

		window.SetSearchType_All(true);
		Assert.True(window.headerGrp.activeSelf && !window.featuredGrp.activeSelf);
		// The footer reads 1 to 3 of 3 although only two rows show: Future Coast is counted but
		// kept out of the list. Calm Waters comes before War Isles because its created value of
		// 3000 is larger than 2000, so the default sort puts the newest first.
		Assert.Equal(new[] { "Calm Waters", "War Isles" }, Titles(window));
		Assert.Equal(("1", "3", "3"), (window.pageStartCountLbl.text, window.pageEndCountLbl.text, window.pageTotalCountLbl.text));
		// Each ClickIncreasePlayerCount steps through Any, 1 Player, 2+ Players and back to Any.
		// Calm Waters, tagged Peaceful, matches 1 Player. War Isles, tagged Military, matches 2+
		// Players and turns on the combat icon.
		window.ClickIncreasePlayerCount();
		Assert.Equal("1 Player", window.playerCountLbl.text);
		Assert.Equal(new[] { "Calm Waters" }, Titles(window));
		window.ClickIncreasePlayerCount();
		Assert.Equal("2+ Players", window.playerCountLbl.text);
		Assert.Equal(new[] { "War Isles" }, Titles(window));
		Assert.True(window.playerCountCombatIconImg.activeSelf);
		window.ClickIncreasePlayerCount();
		Assert.Equal("Any Players", window.playerCountLbl.text);
		// Search text matches regardless of case, so isles finds War Isles; an empty string then
		// clears the filter.
		window.OnEndEditSearchText("isles");
		Assert.Equal(new[] { "War Isles" }, Titles(window));
		window.OnEndEditSearchText("");
		// Stepping the sort type down from the default lands on Top Rated, where Calm Waters leads
		// with five up-votes against none.
		window.ClickDecreaseSortType();
		Assert.Equal(("Top Rated", "Calm Waters"), (window.sortTypeLbl.text, Titles(window)[0]));
		// On the first page, decreasing the page index leaves the start at 1 and keeps the
		// previous button hidden.
		window.ClickDecreasePageIndex();
		Assert.False(window.prevBtn.gameObject.activeSelf);
		Assert.Equal("1", window.pageStartCountLbl.text);

		// Favourites lists only 904 once WorkshopManager marks it favourited. Subscribed lists
		// nothing and shows the empty label, and 903 appears there only after it is installed and
		// ClickRefresh runs.
		ResourceSingleton<WorkshopManager>.Instance.SetFavourited(904, true);
		window.SetSearchType_Favourites(true);
		Assert.Equal(new[] { "War Isles" }, Titles(window));
		window.SetSearchType_Subscribed(true);
		Assert.Empty(Titles(window));
		Assert.True(window.emptyLbl.gameObject.activeSelf);
		WorkshopFixture.Install(903);
		window.ClickRefresh();
		Assert.Equal(new[] { "Calm Waters" }, Titles(window));
	}

	[Fact]
	public void J93_MapPanel_PlayersVictoryConditionsDLCNoticeSubscribeVotesFavourite()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		// The metadata asks for DLC1 and two players and carries two victory conditions. The panel
		// shows one victory row per condition, and the second is built as a cash balance info from
		// its Cash_Money_Balance type id.
		string metadata = "{\"bundleVersion\":1700,\"needsDLC1\":true,\"playerCount\":2,\"victoryConditionStrs\":[{\"typeId\":\"Construct_Building\",\"description\":\"Build a monument\"},{\"typeId\":\"Cash_Money_Balance\",\"description\":\"Save 500\"}]}";
		SteamUGC.Item item = WorkshopFixture.Item(920, "Iron Straits", "Map", metadata, content: Scenario("Iron Straits"));
		item.Tags.Add("Military");
		item.VotesUp = 3;
		item.VotesDown = 1;
		SteamUGC.SaveItem(item);
		var window = Open();
		window.SetSearchType_All(true);
		ScenarioBrowserPanel panel = Select(window, "Iron Straits");

		// The votes text sums up-votes and down-votes, 3 plus 1 making 4, and these counts fill
		// four rating stars.
		Assert.Equal(("Iron Straits", "2+ Players", "Ann", "(4 Votes)"), (panel.nameText.text, panel.playerCountLbl.text, panel.authorText.text, panel.votesText.text));
		Assert.True(panel.playerCountCombatGrp.activeSelf);
		Assert.Equal(new[] { "Build a monument", "Save 500" }, panel.victoryRowHolderTfm.GetComponentsInChildren<ScenarioManagerPanelVictoryConditionRowUI>().Select(row => row.descriptionLbl.text));
		Assert.IsType<ScenarioVictoryCashMoneyBalanceInfo>(panel.victoryRowHolderTfm.GetComponentsInChildren<ScenarioManagerPanelVictoryConditionRowUI>()[1].victoryConditionInfo);
		Assert.False(panel.emptyVictoryConditionsGrp.activeSelf);
		Assert.Equal(4, panel.ratingFills.Count(star => star.gameObject.activeSelf));
		// Without DLC1 owned, the panel shows both DLC notices and hides subscribe and the
		// difficulty choice.
		Assert.True(panel.dlc1RequiredBodyGrp.activeSelf && panel.dlc1RequiredPlayGrp.activeSelf);
		Assert.False(panel.subscribeButtonGameObject.activeSelf || panel.playDifficultyGameObject.activeSelf);

		// Ownership is set inside try and cleared in finally, so a failing assert never leaves
		// DLC1 owned for later tests. One frame lets the panel drop the play notice and offer
		// subscribe.
		SteamApps.SetDlcOwned(new AppId_t(ResourceSingleton<ProjectRomeSettings>.Instance.dlc1AppId), true);
		try
		{
			StandIn.Frames(1);
			Assert.False(panel.dlc1RequiredPlayGrp.activeSelf);
			Assert.True(panel.subscribeButtonGameObject.activeSelf);
			// Subscribing closes the panel after two frames. Selecting the map again shows
			// unsubscribe and a download at half, and four more frames bring up the difficulty
			// choice while the play button stays hidden.
			panel.ClickSubscribe();
			StandIn.Frames(2);
			Assert.False(panel.gameObject.activeSelf);
			Select(window, "Iron Straits");
			Assert.True(panel.unsuscribeButtonGameObject.activeSelf && panel.downloadingRootGameObject.activeSelf);
			Assert.Equal(0.5f, panel.progressBarFill.fillAmount);
			StandIn.Frames(4);
			Assert.True(panel.playDifficultyGameObject.activeSelf);
			Assert.False(panel.playButtonGameObject.activeSelf);
		}
		finally
		{
			SteamApps.SetDlcOwned(new AppId_t(ResourceSingleton<ProjectRomeSettings>.Instance.dlc1AppId), false);
		}
		// After one frame, unsubscribing clears the item state to none, and a fresh selection no
		// longer offers unsubscribe.
		panel.ClickUnsubscribe();
		StandIn.Frames(1);
		Assert.Equal(EItemState.k_EItemStateNone, SteamUGC.GetItemState(new PublishedFileId_t(920)));
		Select(window, "Iron Straits");
		Assert.False(panel.unsuscribeButtonGameObject.activeSelf);

		// A vote up raises the stored VotesUp from 3 to 4 and shows only the up image. Favouriting
		// needs a frame before the label reads Unfavourite and 920 is among the favourites.
		panel.ClickVoteUp();
		Assert.Equal(4u, SteamUGC.GetItem(920).VotesUp);
		Assert.True(panel.voteUpImage.gameObject.activeSelf && !panel.voteDownImage.gameObject.activeSelf);
		panel.FavouriteToggle(true);
		StandIn.Frames(1);
		Assert.Equal("Unfavourite", panel.favouriteText.text);
		Assert.Contains(920ul, SteamUGC.GetFavourites());
		// The map link opens a web page whose address ends with the item id.
		panel.ClickWorkshopMapLink();
		Assert.EndsWith("920", SteamFriends.lastWebPage);
	}

	[Fact]
	public void J94_LeaderboardFromTheServerWithMyRank()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		// serverBaseUrl points at a local GameServer only for this test and is restored in
		// finally, where the server is also stopped. Three scores are posted for board 930 before
		// the browser opens.
		var server = new Servers.GameServer().Start();
		string baseUrl = ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl;
		ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl = server.baseUrl;
		try
		{
			using (var http = new HttpClient())
			{
				foreach (string score in new[] { "{\"Name\":\"Bo\",\"Score\":\"5000\"}", "{\"Name\":\"Player\",\"Score\":\"4000\"}", "{\"Name\":\"Cy\",\"Score\":\"3000\"}" })
				{
					http.PostAsync(server.baseUrl + "scores/930", new StringContent(score)).Result.EnsureSuccessStatusCode();
				}
			}
			WorkshopFixture.Item(930, "Race Bay", "Map");
			WorkshopFixture.Item(933, "Calm Bay", "Map");
			var window = Open();
			window.SetSearchType_All(true);
			ScenarioBrowserPanel panel = Select(window, "Race Bay");
			panel.ClickLeaderboard();

			Assert.True(panel.rankingsGrp.activeSelf);
			Assert.False(panel.rankingsLoadingGrp.activeSelf);
			var rows = panel.rankingsHolderTfm.GetComponentsInChildren<PlayScenario3WindowRankingEntryUI>();
			// Rows come back in ascending score order, so the lowest score, 3000, ranks first: Cy
			// is 1, Player is 2 and Bo is 3. Scores are shown through FormatGameTime, and the
			// my-rank line picks out the entry named Player.
			Assert.Equal(new[] { ("1", "Cy"), ("2", "Player"), ("3", "Bo") }, rows.Select(row => (row.rankLbl.text, row.nameLbl.text)));
			Assert.Equal(3000.FormatGameTime(), rows[0].scoreLbl.text);
			Assert.Equal(("Player", "2", 4000.FormatGameTime()), (panel.rankingsMyRankingNameLbl.text, panel.rankingsMyRankingRankLbl.text, panel.rankingsMyRankingScoreLbl.text));
			panel.CloseLeaderboard();
			Assert.False(panel.rankingsGrp.activeSelf);

			// A board the server does not answer shows empty.
			server.Stop();
			// Calm Bay has no posted scores and the server is down, yet the loading group still
			// ends hidden rather than staying on.
			Select(window, "Calm Bay").ClickLeaderboard();
			Assert.Empty(panel.rankingsHolderTfm.GetComponentsInChildren<PlayScenario3WindowRankingEntryUI>());
			Assert.False(panel.rankingsLoadingGrp.activeSelf);
		}
		finally
		{
			ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl = baseUrl;
			server.Stop();
		}
	}

	[Fact]
	public void J95_PlayAMap_ChildrenDownloadedFirst_TooNewRefused()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		// Mod Island lists 941 as a child. The pack's upload folder gets a codex file that sets
		// buildingProductionRecordsPerDay to 7, and the pack is saved with that folder. Far
		// Future's content carries a bundleVersion of 999999.
		SteamUGC.Item map = WorkshopFixture.Item(940, "Mod Island", "Map", content: Scenario("Mod Island"));
		map.Tags.Add("Peaceful");
		map.Children.Add(941);
		SteamUGC.SaveItem(map);
		SteamUGC.Item pack = WorkshopFixture.Item(941, "Island Pack", "Mod");
		string packFolder = Path.Combine(TestScene.DataPath, "upload", "941");
		File.WriteAllText(Path.Combine(packFolder, ModEntry.CODEX_FILE), "{\"playerInfo\":{\"buildingProductionRecordsPerDay\":7}}");
		SteamUGC.SaveItem(pack, packFolder);
		SteamUGC.Item future = WorkshopFixture.Item(942, "Far Future", "Map", content: Scenario("Far Future", 999999));
		future.Tags.Add("Peaceful");
		SteamUGC.SaveItem(future);
		var window = Open();
		window.SetSearchType_All(true);
		WorkshopFixture.Install(940);
		WorkshopFixture.Install(942);

		// Playing Far Future is refused with an alert that mentions a newer version, and no game
		// starts.
		Select(window, "Far Future").ClickPlay();
		StandIn.Frames(2);
		Assert.Contains("newer version", WindowManager.instance.GetComponentInChildren<AlertWindow>().messageLbl.text);
		Assert.False(CoreManager.instance.IsInGame());

		window = Open();
		window.SetSearchType_All(true);
		ScenarioBrowserPanel panel = Select(window, "Mod Island");
		Assert.True(panel.playButtonGameObject.activeSelf);
		// Playing Mod Island first opens the children download window without starting the game.
		// After eight more frames, child 941 is installed and the game is running.
		panel.ClickPlay();
		StandIn.Frames(1);
		Assert.NotNull(WindowManager.instance.GetComponentInChildren<DownloadingWorkshopItemChildrenWindow>());
		Assert.False(CoreManager.instance.IsInGame());
		StandIn.Frames(8);
		Assert.True(ResourceSingleton<WorkshopManager>.Instance.CheckItemState(941, EItemState.k_EItemStateInstalled));
		Assert.True(CoreManager.instance.IsInGame());
		// Played at casual, the map is won by its goals, which the editor writes for normal.
		Assert.Equal((940ul, ScenarioDifficulty.CASUAL, 1), (Game.instance.publishedFileId, Game.instance.scenarioData.difficulty, Game.instance.victoryData.victoryConditions.Count));
		Assert.Contains(AchievementID.PLAY_A_WORKSHOP_MAP, ProjectRomeUser.me.achievements);
		// The child becomes the single active mod as Workshop_941, and its codex value of 7
		// reaches the game's codex, so the info panel offers the reload codex group.
		Assert.Equal(("Workshop_941", 7), (Game.instance.activeModIds.Single(), Game.instance.codex.playerInfo.buildingProductionRecordsPerDay));
		InfoPanelUI info = GameUI.instance.infoPanelUI;
		info.Activate();
		Assert.True(info.modReloadCodexGrp.activeInHierarchy);
		// The next game, with no mods, offers no Reload codex.
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B), ScenarioDifficulty.NORMAL, false, null, 0);
		info.Activate();
		Assert.False(info.modReloadCodexGrp.activeInHierarchy);
	}

	[Fact]
	public void J96_DLCWindowAndClose()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		// The DLC1 button of a map that needs DLC1 brings DLC1Window to the top after two frames.
		// Closing the browser then returns to the main menu after three frames.
		WorkshopFixture.Item(950, "Dlc Map", "Map", "{\"bundleVersion\":1700,\"needsDLC1\":true}");
		var window = Open();
		window.SetSearchType_All(true);
		Select(window, "Dlc Map").ClickDLC1();
		StandIn.Frames(2);
		Assert.True(WindowManager.instance.IsTopWindow(WindowManager.instance.GetComponentInChildren<DLC1Window>()));
		window.ClickClose();
		StandIn.Frames(3);
		Assert.IsType<MainMenuWindow>(WindowManager.instance.currentWindow);
	}
}

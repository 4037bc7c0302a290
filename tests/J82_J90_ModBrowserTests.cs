/*
 * Tests the mod browser window in each page mode against the fixture's local mods and SteamUGC
 * workshop items. Frames are advanced with StandIn so refreshes, downloads and publishes finish.
 * Each test resets the fixture, rebuilds the scene and opens the window through Open, which waits
 * three frames for the lists to fill. Rows are found by title. Titles reads a public titleLbl
 * field by reflection so one helper serves every row type, and Manage opens My Mods with one local
 * mod selected so that mod's panel is showing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiroRix.UI;
using Steamworks;
using UnityEngine;
using Xunit;
using static ModBrowserWindow;

public class J82_J90_ModBrowserTests
{
	static ModBrowserWindow Open(SourceType source, PageMode mode, List<string> activeModIds = null)
	{
		// Three frames let the window build its lists and panels before the test reads them.
		var window = WindowManager.instance.OpenWindow<ModBrowserWindow>(new ModBrowserWindowParams { sourceType = source, pageMode = mode, activeModIds = activeModIds });
		StandIn.Frames(3);
		return window;
	}

	static string[] Titles<T>(Transform holder) where T : Component
	{
		// Reflection throws if the row type has no public titleLbl field or if that field is not a
		// TMP_Text.
		return holder.GetComponentsInChildren<T>().Select(row => ((TMPro.TMP_Text)row.GetType().GetField("titleLbl").GetValue(row)).text).ToArray();
	}

	static ModBrowserManageRowUI Row(Transform holder, string title)
	{
		// Single makes a missing or repeated title fail the test instead of picking a row.
		return holder.GetComponentsInChildren<ModBrowserManageRowUI>().Single(row => row.titleLbl.text == title);
	}

	static ModBrowserWindow Manage(string title)
	{
		var window = Open(SourceType.ModsMenu, PageMode.ManageMyMods);
		// Toggling a local row on opens that mod's panel, which the callers then drive.
		window.mainRowHolderTfm.GetComponentsInChildren<ModBrowserLocalRowUI>().Single(row => row.titleLbl.text == title).ClickToggle(true);
		return window;
	}

	[Fact]
	public void J82_OpenShowsThePageModesTabsTitleAndTheInfoOnce()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		// Choosing active mods from the main menu shows the manage and workshop tabs but not My
		// Mods, and an info window opens on top of it.
		var window = Open(SourceType.MainMenu, PageMode.ChooseActive);
		Assert.Equal((true, true, false), (window.manageTabTgl.gameObject.activeSelf, window.workshopTabTgl.gameObject.activeSelf, window.myModsTabTgl.gameObject.activeSelf));
		Assert.Equal("Choose Mods", window.mainTitleLbl.text);
		Assert.True(window.manageModsGrp.activeSelf);
		Assert.IsType<ModInfoWindow>(Object.FindObjectOfType<ModInfoWindow>());
		Assert.False(WindowManager.instance.IsTopWindow(window));

		// Opened from the mods menu, only My Mods shows, and the window is the top window.
		window = Open(SourceType.ModsMenu, PageMode.ManageMyMods);
		Assert.Equal((false, false, true), (window.manageTabTgl.gameObject.activeSelf, window.workshopTabTgl.gameObject.activeSelf, window.myModsTabTgl.gameObject.activeSelf));
		Assert.Equal("My Mods", window.mainTitleLbl.text);
		Assert.True(window.myModsHeaderGrp.activeSelf && window.discordBtn.gameObject.activeSelf);
		Assert.True(WindowManager.instance.IsTopWindow(window));

		// On the itch.io platform the workshop browser shows no tabs. The setting is shared, so it
		// is put back to STEAM for later tests.
		ResourceSingleton<ProjectRomeSettings>.Instance.platformType = ProjectRomeSettings.PlatformType.ITCHIO;
		window = Open(SourceType.MainMenu, PageMode.WorkshopBrowser);
		Assert.Equal("Workshop Mods", window.mainTitleLbl.text);
		Assert.False(window.manageTabTgl.gameObject.activeSelf || window.workshopTabTgl.gameObject.activeSelf || window.myModsTabTgl.gameObject.activeSelf);
		ResourceSingleton<ProjectRomeSettings>.Instance.platformType = ProjectRomeSettings.PlatformType.STEAM;
	}

	[Fact]
	public void J83_ChooseActiveMods_TickRecordsInTheRememberedSelectionOrTheCallersList()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		WorkshopFixture.LocalMod("alpha", "Alpha");
		WorkshopFixture.LocalMod("beta", "Beta");
		WorkshopFixture.Item(501, "Harbour Pack", "Mod");

		var window = Open(SourceType.MainMenu, PageMode.ChooseActive);
		Assert.Equal(new[] { "Alpha", "Beta" }, Titles<ModBrowserManageRowUI>(window.manageAvailableRowHolderTfm));
		// Installing a workshop item while the window is open adds it to the top of the available
		// list without reopening.
		WorkshopFixture.Install(501);
		Assert.Equal(new[] { "Harbour Pack", "Alpha", "Beta" }, Titles<ModBrowserManageRowUI>(window.manageAvailableRowHolderTfm));
		Assert.True(window.activeModsEmptyGrp.activeSelf);
		// From the main menu, ticking a mod records it in the profile's remembered selection.
		Row(window.manageAvailableRowHolderTfm, "Alpha").ClickToggle(true);
		Assert.Contains("Local_alpha", ProjectRomeUser.me.lastSelectedModIds);
		Assert.Equal(new[] { "Alpha" }, Titles<ModBrowserManageRowUI>(window.manageActiveRowHolderTfm));
		Assert.False(window.activeModsEmptyGrp.activeSelf);

		// The filter cycles All, Local Only, then workshop only, then back to All. It narrows only
		// the available list; the active list keeps Alpha.
		window.ClickIncreaseAvailableFilterType();
		Assert.Equal("Local Only", window.availableFilterTypeTxt.text);
		Assert.Equal(new[] { "Beta" }, Titles<ModBrowserManageRowUI>(window.manageAvailableRowHolderTfm));
		window.ClickIncreaseAvailableFilterType();
		Assert.Equal(new[] { "Harbour Pack" }, Titles<ModBrowserManageRowUI>(window.manageAvailableRowHolderTfm));
		Assert.Equal(new[] { "Alpha" }, Titles<ModBrowserManageRowUI>(window.manageActiveRowHolderTfm));
		window.ClickIncreaseAvailableFilterType();
		Assert.Equal("All", window.availableFilterTypeTxt.text);

		var gameMods = new List<string> { "Local_beta" };
		// With a caller's list, ticks edit that list in place: 501 goes in, Local_beta comes out.
		// The remembered selection is left alone.
		window = Open(SourceType.InGame, PageMode.ChooseActive, gameMods);
		Assert.Equal(new[] { "Beta" }, Titles<ModBrowserManageRowUI>(window.manageActiveRowHolderTfm));
		Row(window.manageAvailableRowHolderTfm, "Harbour Pack").ClickToggle(true);
		Row(window.manageActiveRowHolderTfm, "Beta").ClickToggle(false);
		Assert.Equal(new[] { "Workshop_501" }, gameMods);
		Assert.DoesNotContain("Workshop_501", ProjectRomeUser.me.lastSelectedModIds);

		// For the map editor, ids take the MapEmbedded_ prefix. A missing mod shows its id as its
		// title and has no select toggle, yet it can still be switched off.
		var mapMods = new List<string> { "MapEmbedded_gone" };
		window = Open(SourceType.MapEditor, PageMode.ChooseActive, mapMods);
		Assert.Equal(new[] { "MapEmbedded_gone" }, Titles<ModBrowserManageRowUI>(window.manageActiveRowHolderTfm));
		Assert.False(Row(window.manageActiveRowHolderTfm, "MapEmbedded_gone").selectTgl.gameObject.activeSelf);
		Assert.True(Row(window.manageAvailableRowHolderTfm, "Alpha").selectTgl.gameObject.activeSelf);
		Row(window.manageAvailableRowHolderTfm, "Alpha").ClickToggle(true);
		Row(window.manageActiveRowHolderTfm, "MapEmbedded_gone").ClickToggle(false);
		Assert.Equal(new[] { "MapEmbedded_alpha" }, mapMods);
		Row(window.manageActiveRowHolderTfm, "Alpha").ClickToggle(false);
		Assert.Empty(mapMods);
		// Without a list of its own the editor's map has no local mod on, remembered or not.
		window = Open(SourceType.MapEditor, PageMode.ChooseActive);
		Assert.Equal(new[] { "Harbour Pack", "Alpha", "Beta" }, Titles<ModBrowserManageRowUI>(window.manageAvailableRowHolderTfm));
	}

	[Fact]
	public void J84_SelectingAnActiveModOpensItsPanel()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		WorkshopFixture.LocalMod("alpha", "Alpha");
		WorkshopFixture.Item(502, "Canal Pack", "Mod");
		WorkshopFixture.Install(502);
		ResourceSingleton<ModManager>.Instance.RefreshMods();
		// The window is opened after the refresh, so both the local and the installed workshop mod
		// are listed.
		var window = Open(SourceType.MainMenu, PageMode.ChooseActive);

		Row(window.manageAvailableRowHolderTfm, "Alpha").ClickSelect();
		Assert.True(window.modBrowserLocalModPanelUI.gameObject.activeSelf);
		Assert.Equal(("Alpha", "About Alpha", "alpha"), (window.modBrowserLocalModPanelUI.nameText.text, window.modBrowserLocalModPanelUI.descriptionText.text, window.modBrowserLocalModPanelUI.idText.text));

		// Selecting the workshop mod swaps the local panel for the workshop one and moves the
		// select toggle to its row.
		Row(window.manageAvailableRowHolderTfm, "Canal Pack").ClickSelect();
		Assert.False(window.modBrowserLocalModPanelUI.gameObject.activeSelf);
		Assert.True(window.modBrowserWorkshopModPanelUI.gameObject.activeSelf);
		Assert.Equal("Canal Pack", window.modBrowserWorkshopModPanelUI.nameText.text);
		Assert.True(Row(window.manageAvailableRowHolderTfm, "Canal Pack").selectTgl.isOn);
		Assert.False(Row(window.manageAvailableRowHolderTfm, "Alpha").selectTgl.isOn);
	}

	[Fact]
	public void J85_SearchWorkshopMods_TextSortAndPagesHidingTooNewItems()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		// Items 601 to 651 are "Farm 1" to "Farm 51", and each later one is created later, so
		// newest-first order runs from Farm 51 down.
		for (uint i = 1; i <= 51; i++)
		{
			WorkshopFixture.Item(600 + i, "Farm " + i, "Mod", created: 1000 + i);
		}
		// This item asks for a newer game bundle, and it is the newest one created.
		WorkshopFixture.Item(700, "Farm of the future", "Mod", "{\"gameBundleVersion\":999999}", created: 5000);
		WorkshopFixture.Item(701, "Forge", "Mod");
		WorkshopFixture.Item(702, "Farm map", "Map");
		// Farm 20 alone has subscriptions, so "Most Subscribed" puts it first.
		SteamUGC.Item popular = SteamUGC.GetItem(620);
		popular.Subscriptions = 9;
		SteamUGC.SaveItem(popular);

		var window = Open(SourceType.MainMenu, PageMode.WorkshopBrowser);
		Assert.True(window.workshopHeaderGrp.activeSelf && window.steamWorkshopBtn.gameObject.activeSelf);
		// 54 items are made, and the total is 53: the map-tagged item is not counted.
		Assert.Equal("53", window.pageTotalCountLbl.text);
		window.OnEndEditSearchText("farm");
		string[] titles = Titles<ModBrowserWorkshopRowUI>(window.mainRowHolderTfm);
		Assert.Equal(49, titles.Length);
		// "farm" matches the 51 farms and the newer-bundle item, 52 in all. Page one spans entries
		// 1 to 50, but the newer-bundle entry is not shown, so only 49 rows appear, from Farm 51
		// to Farm 3.
		Assert.Equal(("Farm 51", "Farm 3"), (titles[0], titles[48]));
		Assert.Equal(("1", "50", "52"), (window.pageStartCountLbl.text, window.pageEndCountLbl.text, window.pageTotalCountLbl.text));
		Assert.True(window.nextBtn.gameObject.activeSelf);
		Assert.False(window.prevBtn.gameObject.activeSelf);

		window.ClickIncreasePageIndex();
		// Page two holds entries 51 and 52. Decreasing twice stops on page one, with no previous
		// button.
		Assert.Equal(new[] { "Farm 2", "Farm 1" }, Titles<ModBrowserWorkshopRowUI>(window.mainRowHolderTfm));
		Assert.Equal(("51", "52"), (window.pageStartCountLbl.text, window.pageEndCountLbl.text));
		Assert.False(window.nextBtn.gameObject.activeSelf);
		window.ClickDecreasePageIndex();
		window.ClickDecreasePageIndex();
		Assert.Equal("1", window.pageStartCountLbl.text);
		Assert.False(window.prevBtn.gameObject.activeSelf);

		window.ClickIncreaseSortType();
		Assert.Equal("Most Subscribed", window.sortTypeLbl.text);
		Assert.Equal("Farm 20", Titles<ModBrowserWorkshopRowUI>(window.mainRowHolderTfm)[0]);
		// Two steps back from "Most Subscribed" reach "Top Rated".
		window.ClickDecreaseSortType();
		window.ClickDecreaseSortType();
		Assert.Equal("Top Rated", window.sortTypeLbl.text);

		// With no match, the empty group shows and the page footer hides.
		window.OnEndEditSearchText("nothing like it");
		Assert.True(window.workshopModsEmptyGrp.activeSelf);
		Assert.False(window.footerPageInfoGrp.activeSelf);
	}

	[Fact]
	public void J86_WorkshopModPanel_SubscribeDownloadUpdateUnsubscribeVoteFavourite()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		// created is in Unix seconds, and 86400 is one day, so the panel shows the epoch's next
		// day as a short date.
		SteamUGC.Item item = WorkshopFixture.Item(801, "Roads Plus", "Mod", "{\"version\":\"2.1\",\"gameBundleVersion\":1}", created: 86400);
		item.VotesUp = 8;
		item.VotesDown = 2;
		SteamUGC.SaveItem(item);
		var window = Open(SourceType.MainMenu, PageMode.WorkshopBrowser);
		window.mainRowHolderTfm.GetComponentInChildren<ModBrowserWorkshopRowUI>().ClickSelect();
		ModBrowserWorkshopModPanelUI panel = window.modBrowserWorkshopModPanelUI;

		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal(("Roads Plus", "Roads Plus text", "Ann", "2.1", "(10 Votes)"), (panel.nameText.text, panel.descriptionText.text, panel.authorText.text, panel.versionText.text, panel.votesText.text));
		Assert.Equal(new System.DateTime(1970, 1, 2).ToShortDateString(), panel.dateCreatedText.text);
		// With 8 votes up out of 10, four star fills are active, and the label counts all 10
		// votes.
		Assert.Equal(4, panel.ratingFills.Count(star => star.gameObject.activeSelf));
		Assert.True(panel.subscribeButtonGameObject.activeSelf);

		// Subscribing starts a download at once. The bar is at 0.5 after two frames; three more
		// frames finish it, write mod.json into the workshop folder and raise an alert.
		panel.ClickSubscribe();
		Assert.True(panel.unsubscribeButtonGameObject.activeSelf && panel.downloadingRootGameObject.activeSelf);
		StandIn.Frames(2);
		Assert.Equal(0.5f, panel.progressBarFill.fillAmount);
		StandIn.Frames(3);
		Assert.True(File.Exists(Path.Combine(ResourceSingleton<WorkshopManager>.Instance.GetWorkshopFolder(new PublishedFileId_t(801)), "mod.json")));
		Assert.True(panel.subscribedGrp.activeSelf);
		Assert.False(panel.downloadingRootGameObject.activeSelf);
		Assert.NotNull(Object.FindObjectOfType<AlertWindow>());

		item = SteamUGC.GetItem(801);
		// A later update time marks the installed copy out of date. Updating clears the
		// needs-update state.
		item.TimeUpdated += 100;
		SteamUGC.SaveItem(item);
		window.mainRowHolderTfm.GetComponentInChildren<ModBrowserWorkshopRowUI>().ClickSelect();
		Assert.True(panel.updateAvailableGrp.activeSelf);
		panel.ClickUpdate();
		StandIn.Frames(5);
		Assert.False(ResourceSingleton<WorkshopManager>.Instance.CheckItemState(801, EItemState.k_EItemStateNeedsUpdate));
		Assert.True(panel.subscribedGrp.activeSelf);

		// Voting up moves the up count from 8 to 9, and the label to 11 votes. Voting down then
		// moves the vote: 8 up and 3 down.
		panel.ClickVoteUp();
		Assert.Equal(9u, SteamUGC.GetItem(801).VotesUp);
		Assert.True(panel.voteUpImage.gameObject.activeSelf);
		Assert.Equal("(11 Votes)", panel.votesText.text);
		panel.ClickVoteDown();
		Assert.Equal((8u, 3u), (SteamUGC.GetItem(801).VotesUp, SteamUGC.GetItem(801).VotesDown));
		panel.FavouriteToggle(true);
		Assert.Contains(801ul, SteamUGC.GetFavourites());
		panel.ClickVoteDown();
		Assert.Equal("Unfavourite", panel.favouriteText.text);

		// Unsubscribing returns the item to no state and shows the subscribe button again.
		panel.ClickUnsubscribe();
		Assert.Equal(EItemState.k_EItemStateNone, SteamUGC.GetItemState(new PublishedFileId_t(801)));
		Assert.True(panel.subscribeButtonGameObject.activeSelf);
		panel.ClickWorkshopMapLink();
		Assert.EndsWith("?id=801", SteamFriends.lastWebPage);
	}

	[Fact]
	public void J87_MyLocalModsWithPublishedAndChangedMarks()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		WorkshopFixture.LocalMod("alpha", "Alpha");
		ModEntry published = WorkshopFixture.LocalMod("beta", "Beta");
		// Beta was last published after its files were written, so it shows no changes. Gamma was
		// published a day back and then gained extra.json, so it shows changes.
		published.metaData.workshopPublishedFileId = 900;
		published.metaData.lastPublishedDateTime = System.DateTime.UtcNow.AddDays(1);
		published.SaveMetaData();
		ModEntry changed = WorkshopFixture.LocalMod("gamma", "Gamma");
		changed.metaData.workshopPublishedFileId = 901;
		changed.metaData.lastPublishedDateTime = System.DateTime.UtcNow.AddDays(-1);
		changed.SaveMetaData();
		File.WriteAllText(Path.Combine(changed.folder, "extra.json"), "{}");
		// A folder without mod.json still lists, as "[Error loading mod.json]". The order matches
		// the folder names alpha, beta, broken and gamma.
		Directory.CreateDirectory(Path.Combine(ModManager.LocalModsFolder, "broken"));
		ResourceSingleton<ModManager>.Instance.RefreshMods();

		var window = Open(SourceType.ModsMenu, PageMode.ManageMyMods);
		var rows = window.mainRowHolderTfm.GetComponentsInChildren<ModBrowserLocalRowUI>();
		Assert.Equal(new[] { "Alpha", "Beta", "[Error loading mod.json]", "Gamma" }, rows.Select(row => row.titleLbl.text));
		// Alpha and the broken entry have no workshop id, so both carry the unpublished mark.
		Assert.Equal(new[] { true, false, true, false }, rows.Select(row => row.unpublishedGameObject.activeSelf));
		Assert.True(rows[1].publishedGrpNoChangesIconImg.gameObject.activeSelf && !rows[1].publishedGrpChangesIconImg.gameObject.activeSelf);
		Assert.True(rows[3].publishedGrpChangesIconImg.gameObject.activeSelf);

		// Selecting Gamma shows its unpublished changes and the publish-changes controls.
		// Selecting Beta shows the no-changes state.
		rows[3].ClickToggle(true);
		ModBrowserLocalModPanelUI panel = window.modBrowserLocalModPanelUI;
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal(("Gamma", "1.0"), (panel.nameText.text, panel.versionText.text));
		Assert.True(panel.unpublishedChangesGameObject.activeSelf && panel.publishChangesGrp.activeSelf && panel.workshopBtn.gameObject.activeSelf);
		rows[1].ClickToggle(true);
		Assert.True(panel.noChangesGameObject.activeSelf);
	}

	[Fact]
	public void J88_PublishUpdateChangeVisibilityAndUnpublish_WithTheirChecks()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		WorkshopFixture.LocalMod("alpha", "Alpha", thumbnailBytes: 2000);
		WorkshopFixture.LocalMod("big", "Big", thumbnailBytes: 1024 * 1024);
		WorkshopFixture.LocalMod("plain", "Plain");

		// Big's 1048576-byte thumbnail is refused, and nothing reaches the workshop.
		var window = Manage("Big");
		window.modBrowserLocalModPanelUI.ClickPublish();
		StandIn.Frames(2);
		Assert.Equal("The thumbnail must be smaller than 1 MB.", Object.FindObjectOfType<AlertWindow>().messageLbl.text);
		Assert.Empty(SteamUGC.AllItems());

		window = Manage("Alpha");
		ModBrowserLocalModPanelUI panel = window.modBrowserLocalModPanelUI;
		Assert.True(panel.publishNewGrp.activeSelf);
		// Visibility steps from Public back to Private and forward to Public. One more step later
		// gives Friends Only.
		panel.ClickVisibilityPrevious();
		Assert.Equal("Private", panel.visibilityText.text);
		panel.ClickVisibilityNext();
		Assert.Equal("Public", panel.visibilityText.text);
		panel.ClickPublish();
		Assert.True(ResourceSingleton<WorkshopManager>.Instance.IsAnyPublishing());
		Assert.NotNull(Object.FindObjectOfType<PublishingModWindow>());
		// A second publish while one is running is refused with an alert instead of starting
		// again.
		panel.ClickPublish();
		StandIn.Frames(1);
		Assert.Contains(WindowManager.instance.GetComponentsInChildren<AlertWindow>(), alert => alert.messageLbl.text == "A mod is already being published. Wait until it is done.");
		StandIn.Frames(3);
		SteamUGC.Item item = SteamUGC.AllItems().Single();
		Assert.Equal(("Alpha", (int)ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic, "Mod"), (item.Title, item.Visibility, item.Tags.Single()));
		ModEntry alpha = ResourceSingleton<ModManager>.Instance.GetMod("Local_alpha");
		// The panel's publish writes the new workshop id into the mod's metadata, which RefreshAll
		// reads back.
		alpha.RefreshAll();
		Assert.Equal(item.Id, alpha.workshopPublishedFileId);
		Assert.True(panel.publishChangesGrp.activeSelf && panel.noChangesGameObject.activeSelf);

		panel.ClickVisibilityNext();
		Assert.True(panel.publishChangesBtn.interactable);
		// Publishing changes asks for change notes first. The notes and the new visibility reach
		// the item.
		panel.ClickPublishChanges();
		StandIn.Frames(2);
		var notes = Object.FindObjectOfType<SetPublishModChangeNotesWindow>();
		notes.changeNotesIpt.text = "Friends first";
		notes.ClickPublish();
		StandIn.Frames(3);
		Assert.Equal(((int)ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityFriendsOnly, "Friends first"), (SteamUGC.GetItem(item.Id).Visibility, SteamUGC.GetItem(item.Id).ChangeNotes.Last()));

		// Unpublish asks for confirmation first. Confirming deletes the item, clears the mod's
		// published state and brings back the publish-new controls.
		panel.ClickUnpublish();
		Assert.True(panel.unpublishConfirmGrp.activeSelf && !panel.publishChangesGrp.activeSelf);
		panel.ClickConfirmUnpublish();
		StandIn.Frames(3);
		Assert.Null(SteamUGC.GetItem(item.Id));
		Assert.False(alpha.IsPublished());
		Assert.True(panel.publishNewGrp.activeSelf);

		window = Manage("Plain");
		// Without a thumbnail, publishing waits on a warning and uploads only after Yes.
		window.modBrowserLocalModPanelUI.ClickPublish();
		StandIn.Frames(2);
		var warning = WindowManager.instance.GetComponentsInChildren<AlertWindow>().Single(alert => alert.messageLbl.text == "The mod has no thumbnail. Publish anyway?");
		Assert.Empty(SteamUGC.AllItems());
		warning.ClickYes();
		StandIn.Frames(3);
		Assert.Equal("Plain", SteamUGC.AllItems().Single().Title);
	}

	[Fact]
	public void J89_OpenFolderWorkshopPageReloadAndDelete()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		ModEntry alpha = WorkshopFixture.LocalMod("alpha", "Alpha");
		alpha.metaData.workshopPublishedFileId = 4242;
		alpha.SaveMetaData();
		WorkshopFixture.LocalMod("beta", "Beta");
		var window = Manage("Alpha");
		ModBrowserLocalModPanelUI panel = window.modBrowserLocalModPanelUI;

		Assert.False(panel.deleteConfirmGrp.activeSelf);
		panel.ClickOpenFileInExplorer();
		// The file browser opens the folder that contains the mod's folder, not the mod's folder
		// itself.
		Assert.Equal(Path.GetDirectoryName(alpha.folder), OpenInFileBrowser.lastOpenedPath);
		panel.ClickOpenInWorkshop();
		Assert.EndsWith("?id=4242", SteamFriends.lastWebPage);

		// Rewriting the metadata file and refreshing shows the new title without reopening.
		File.WriteAllText(Path.Combine(alpha.folder, ModEntry.META_FILE), "{\"title\":\"Alpha Two\"}");
		panel.ClickRefresh();
		Assert.Equal("Alpha Two", panel.nameText.text);

		panel.ClickDeleteMap();
		Assert.True(panel.deleteConfirmGrp.activeSelf);
		// Cancelling keeps the folder. Confirming deletes it from disk and hides the panel.
		panel.ClickCancelDeleteMap();
		Assert.False(panel.deleteConfirmGrp.activeSelf);
		Assert.True(Directory.Exists(alpha.folder));
		panel.ClickDeleteMap();
		panel.ClickConfirmDeleteMap();
		Assert.False(Directory.Exists(alpha.folder));
		Assert.False(panel.gameObject.activeSelf);
		// Selecting another mod opens the panel with the delete confirmation hidden, so the
		// confirm state does not carry over.
		window.mainRowHolderTfm.GetComponentsInChildren<ModBrowserLocalRowUI>().Single(row => row.titleLbl.text == "Beta").ClickToggle(true);
		Assert.False(panel.deleteConfirmGrp.activeSelf);
	}

	[Fact]
	public void J90_RefreshLinksExportAndClose()
	{
		WorkshopFixture.Reset();
		TestScene.Build();
		var window = Open(SourceType.ModsMenu, PageMode.ManageMyMods);
		Assert.Empty(window.mainRowHolderTfm.GetComponentsInChildren<ModBrowserLocalRowUI>());
		WorkshopFixture.LocalMod("alpha", "Alpha");
		// The list fills only on refresh, so a mod made after opening appears only then.
		window.ClickRefresh();
		Assert.Single(window.mainRowHolderTfm.GetComponentsInChildren<ModBrowserLocalRowUI>());

		window.ClickWiki();
		Assert.Equal(ResourceSingleton<ProjectRomeSettings>.Instance.wikiUrl, Application.lastOpenedURL);
		window.ClickDiscord();
		Assert.Equal(ResourceSingleton<ProjectRomeSettings>.Instance.discordUrl, Application.lastOpenedURL);
		window.ClickSteamWorkshop();
		Assert.EndsWith("/workshop/", SteamFriends.lastWebPage);

		// Export works from its click handler even though its button is hidden here, and writes a
		// DefaultCodex.json with a "buildings" key.
		Assert.False(window.exportCodexBtn.gameObject.activeSelf);
		window.ClickExportBaseCodex();
		Assert.Contains("\"buildings\"", File.ReadAllText(Path.Combine(TestScene.DataPath, "DefaultCodex.json")));

		// Closing returns to the window the browser was opened from: the mods menu or the main
		// menu.
		window.ClickClose();
		StandIn.Frames(3);
		Assert.IsType<ModsMenuWindow>(WindowManager.instance.currentWindow);
		window = Open(SourceType.MainMenu, PageMode.ChooseActive);
		window.ClickClose();
		StandIn.Frames(3);
		Assert.IsType<MainMenuWindow>(WindowManager.instance.currentWindow);
		bool closed = false;
		// As an overlay, closing calls closeFunc and leaves the window underneath current.
		var overlay = WindowManager.instance.OpenWindowOverlay<ModBrowserWindow>(new ModBrowserWindowParams { sourceType = SourceType.InGame, pageMode = PageMode.ChooseActive, closeFunc = () => closed = true });
		StandIn.Frames(3);
		overlay.ClickClose();
		StandIn.Frames(3);
		Assert.True(closed);
		Assert.IsType<MainMenuWindow>(WindowManager.instance.currentWindow);
	}
}

/*
 * Plays the tutorial scenario and hosted competitive matches, and checks what their overlays and
 * panels show as play moves on. PlayTutorial starts the tutorial and can click Next on the energy
 * overlay a given number of times. J50 uses four clicks to get past the energy screens that J51
 * walks through one by one. The tests read shared singletons such as Game.instance, Player.me and
 * GameUI.instance, so each one begins by starting a new scenario or game.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class J48_J50_J51_TutorialAndLiveVictoryTests
{
	/// <summary>
	/// The tutorial scenario, played; its energy segments come first, Next going on from each.
	/// </summary>
	static TutorialManager2 PlayTutorial(int nexts = 0)
	{
		TestScene.Build();
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.TUTORIAL_1), ScenarioDifficulty.NORMAL, false, null, 0);
		// Each Next moves the energy overlay on by one segment; four of them close it, as J51
		// shows.
		for (int i = 0; i < nexts; i++)
		{
			GameUI.instance.tutorialBlackoutDialogueGlobalEnergyOverlayUI.ClickNext();
		}
		return Game.instance.tutorialManager2;
	}

	[Fact]
	public void J48_LiveVictoryConditions_HostedMatchShowsTheHostsGroupsOpenStateKeptHiddenOffline()
	{
		TestScene.PlayGame();
		var panel = GameUI.instance.liveVictoryConditionsPanelUI;
		Assert.False(panel.gameObject.activeSelf);

		// The room's match from the shipped duel preset: its map, a player per slot, the host's groups.
		var settings = ResourceSingleton<MultiplayerManager>.Instance.competitiveMultiplayerPresets[0];
		// The open or closed state chosen on the panel is kept through InitGame: it is closed here
		// and open after ClickOpen below.
		panel.ClickClose();
		CoreManager.instance.PlayMultiplayerGame(settings);
		panel.InitGame();
		Assert.Equal((Game.NetworkMode.Host, 2, "Twin Shores"), (Game.instance.networkMode, Game.instance.playerManager.players.Count, Game.instance.currentGameplayScenarioGame.title));
		Assert.Same(settings, Game.instance.multiplayerGameSettings);
		Assert.True(panel.gameObject.activeSelf);
		// Before any progress, the time limit, progress and complete groups are expected hidden.
		Assert.False(panel.timeLimitGrp.activeSelf || panel.progressGrp.activeInHierarchy || panel.completeGrp.activeInHierarchy);
		Assert.True(panel.closedGrp.activeSelf);
		Assert.False(panel.openGrp.activeSelf || panel.victoryConditionGroupRowHolderTfm.gameObject.activeInHierarchy);

		panel.ClickOpen();
		panel.InitGame();
		Assert.True(panel.openGrp.activeSelf);
		Assert.False(panel.closedGrp.activeSelf);
		string[] rows = panel.victoryConditionGroupRowHolderTfm.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(label => label.text).ToArray();
		Assert.Equal(new[] { "Build 1 Small Monument", "Defeat every other colony" }, rows);

		// A random room: its map settings and a player per slot.
		CoreManager.instance.PlayMultiplayerGame(ResourceSingleton<MultiplayerManager>.Instance.competitiveMultiplayerPresets[1]);
		// The second preset has four players and a map size of 32. Its only group is expected to
		// hold a single cash balance condition.
		Assert.Equal((4, 32), (Game.instance.playerManager.players.Count, Game.instance.mapGenerationSettings.GetSize()));
		Assert.Single(panel.victoryConditionGroupRowHolderTfm.GetComponentsInChildren<GameScenarioVictoryCashMoneyBalanceRowUI>());

		// Every condition of one group wins the match.
		Player.me.cashMoneyData.AddAmount(5000f);
		// Adding 5000 cash and running 60 ticks is expected to meet that condition. With every
		// condition of the group met, the player has won.
		for (int tick = 0; tick < 60; tick++) Game.instance.ProcessTick();
		Assert.True(Player.me.gameCompleteData.hasWon);
	}

	[Fact]
	public void J50_Tutorial1_HintsAppendPerControlSegment_ShowFull_AddPlayer()
	{
		// After the four Nexts the energy overlay is gone, so the hints panel opens with no text.
		PlayTutorial(4);
		Player me = Player.me;
		var panel = GameUI.instance.tutorial1PanelUI;
		var dialogue = GameUI.instance.tutorialDialogueOverlayPanelUI;
		Assert.True(panel.gameObject.activeSelf);
		Assert.True(string.IsNullOrEmpty(panel.bodyLbl.text));
		// Each hide ends a control segment and appends its hint. The asserts fix the order: H,
		// then zoom, then pause. After that no segment is left.
		dialogue.ClickHide();
		Assert.Contains("<b>[H]</b> to return to Colony Ship.", panel.bodyLbl.text);
		Assert.DoesNotContain("zoom", panel.bodyLbl.text);
		dialogue.ClickHide();
		Assert.Contains("<b>Mouse wheel</b> to zoom camera.", panel.bodyLbl.text);
		Assert.DoesNotContain("pause", panel.bodyLbl.text);
		dialogue.ClickHide();
		Assert.EndsWith("<b>[Space]</b> to pause/unpause.", panel.bodyLbl.text);
		Assert.Null(Game.instance.tutorialManager2.currentSegment);
		string advanced = panel.bodyLbl.text;

		// Re-initialising and ShowFull keep the full text gathered so far.
		panel.UnInitGame();
		panel.InitGame();
		panel.ShowFull();
		Assert.Equal(advanced, panel.bodyLbl.text);

		int players = Game.instance.playerManager.players.Count;
		// The new player's gameId is the old player count, so ids count from zero. The add is also
		// recorded as a user command.
		panel.ClickAddPlayer();
		Assert.Equal(players + 1, Game.instance.playerManager.players.Count);
		Assert.Equal(players, Game.instance.playerManager.players.Last().gameId);
		Assert.IsType<AddPlayerUserCommand>(me.userCommands.Last());
		// After save and load, the panel is shown with the same text and the dialogue stays
		// hidden.
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j50");
		CoreManager.instance.LoadGame("j50");
		StandIn.Frames(3);
		Assert.Equal((true, advanced, false), (panel.gameObject.activeSelf, panel.bodyLbl.text, dialogue.gameObject.activeSelf));
	}

	[Fact]
	public void J51_BlackoutDialogueNextAdvances_ConstructionOkSeen_ObjectiveRowTicks()
	{
		// With no Nexts, the energy overlay opens on its first screen, text only with a Next
		// button.
		TutorialManager2 tutorial = PlayTutorial();
		var overlay = GameUI.instance.tutorialBlackoutDialogueGlobalEnergyOverlayUI;
		Assert.True(overlay.gameObject.activeSelf);
		Assert.Equal("Your buildings need energy. This is the energy of your whole colony.", overlay.bodyLbl.text);
		Assert.False(overlay.bodyImg.gameObject.activeSelf || overlay.iconGrp.activeSelf);
		Assert.True(overlay.nextBtn.gameObject.activeSelf);
		// Each Next swaps what is shown: the coal icon with its label, then icon group 2a, then
		// 2b, and then the overlay closes.
		overlay.ClickNext();
		Assert.Equal(TutorialDialogueID.T1_ExplainGlobalEnergy2aa, tutorial.currentSegment.dialogueId);
		Assert.Same(IconManager.instance.GetSpriteIcon(NaturalResourceID.COAL), overlay.bodyImg.sprite);
		Assert.Equal(("Energy is made by your power buildings.", false), (overlay.iconLbl.text, overlay.bodyLbl.gameObject.activeSelf));
		overlay.ClickNext();
		Assert.True(overlay.icon2aGrp.activeSelf && !overlay.icon2bGrp.activeSelf);
		overlay.ClickNext();
		Assert.True(overlay.icon2bGrp.activeSelf && !overlay.icon2aGrp.activeSelf);
		overlay.ClickNext();
		Assert.False(overlay.gameObject.activeSelf);

		// The flag is cleared first, so the later load shows that ClickOk wrote it into the saved
		// user.
		ProjectRomeUser.me.hasSeenOverlayWatchtowerUpgrade = false;
		var construction = new GameObject("Construction").AddComponent<TutorialBlackoutDialogueConstructionOverlayUI>();
		construction.CustomInit(TutorialDialogueID._Overlay_WatchtowerUpgrade);
		Assert.Equal("Watchtowers can now be upgraded.", construction.bodyLbl.text);
		Assert.False(construction.nextBtn.gameObject.activeSelf);
		construction.ClickOk();
		Assert.False(construction.gameObject.activeSelf);
		ProjectRomeUser.Load();
		Assert.True(ProjectRomeUser.me.hasSeenOverlayWatchtowerUpgrade);

		// Two hides reach a segment that holds one objective.
		GameUI.instance.tutorialDialogueOverlayPanelUI.ClickHide();
		GameUI.instance.tutorialDialogueOverlayPanelUI.ClickHide();
		GameObjective objective = tutorial.currentSegment.objectives.Single();
		var row = GameUI.instance.tutorialDialogueOverlayPanelUI.GetComponentsInChildren<TutorialDialoguePanelGameObjectiveRowUI>().Single();
		// The sound name is set so that MasterAudio.log can be checked after the tick.
		row.tickCompleteSFX = "TickComplete";
		Assert.Equal("Slow the game down, speed it up or pause it.", row.titleLbl.text);
		Assert.False(row.tickGrp.activeSelf);
		objective.SetComplete(true);
		Assert.True(row.tickGrp.activeSelf);
		Assert.Equal("play TickComplete", MasterAudio.log.Last());
		// Unticking hides the tick. Once the dialogue is hidden a third time, the row no longer
		// follows its objective.
		objective.SetComplete(false);
		Assert.False(row.tickGrp.activeSelf);
		GameUI.instance.tutorialDialogueOverlayPanelUI.ClickHide();
		objective.SetComplete(true);
		Assert.False(row.tickGrp.activeSelf);
	}
}

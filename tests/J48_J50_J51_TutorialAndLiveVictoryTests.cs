using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class J48_J50_J51_TutorialAndLiveVictoryTests
{
	static TutorialManager2 StartTutorial(params TutorialSegment[] segments)
	{
		return Game.instance.tutorialManager2 = new TutorialManager2(segments.ToList());
	}

	[Fact]
	public void J48_LiveVictoryConditions_RowPerConditionOpenStateKeptHiddenOffline()
	{
		TestScene.PlayGame();
		var panel = GameUI.instance.liveVictoryConditionsPanelUI;
		Assert.False(panel.gameObject.activeSelf);

		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B), ScenarioDifficulty.NORMAL, true, null, 0);
		Assert.True(panel.gameObject.activeSelf);
		var first = new ScenarioVictoryConditionGroup();
		first.victoryConditionInfos.Add(new ScenarioVictoryDominationInfo());
		first.victoryConditionInfos.Add(new ScenarioVictoryCashMoneyBalanceInfo { targetAmount = 500 });
		var second = new ScenarioVictoryConditionGroup();
		second.victoryConditionInfos.Add(new ScenarioVictoryMostCashMoneyInfo());
		second.victoryConditionInfos.Add(new ScenarioVictoryMostVictoryPointsInfo());
		Game.instance.victoryData.victoryConditionGroups = new List<ScenarioVictoryConditionGroup> { first, second };
		panel.ClickClose();
		panel.InitGame();
		panel.InitGame();

		Assert.True(panel.gameObject.activeSelf);
		Assert.False(panel.timeLimitGrp.activeSelf);
		Assert.True(panel.closedGrp.activeSelf);
		Assert.False(panel.openGrp.activeSelf);
		string[] rows = panel.victoryConditionGroupRowHolderTfm.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(label => label.text).ToArray();
		Assert.Equal(new[] { "Defeat every other colony", "Have $500 in cash", "Have the most cash when time is up", "Have the most victory points when time is up" }, rows);

		panel.ClickOpen();
		panel.InitGame();
		Assert.True(panel.openGrp.activeSelf);
		Assert.False(panel.closedGrp.activeSelf);
	}

	[Fact]
	public void J50_Tutorial1_HintsAppendPerControlSegment_ShowFull_AddPlayer()
	{
		Player me = TestScene.PlayGame();
		var panel = GameUI.instance.tutorial1PanelUI;
		TutorialManager2 tutorial = StartTutorial(
			new TutorialSegment { dialogueId = TutorialDialogueID.T1_KeyboardControls },
			new TutorialSegment { dialogueId = TutorialDialogueID.T1_MouseControls },
			new TutorialSegment { dialogueId = TutorialDialogueID.T1_SpeedControls });

		tutorial.Advance();
		Assert.True(string.IsNullOrEmpty(panel.bodyLbl.text));
		tutorial.Advance();
		Assert.Contains("<b>[H]</b> to return to Colony Ship.", panel.bodyLbl.text);
		Assert.DoesNotContain("zoom", panel.bodyLbl.text);
		tutorial.Advance();
		Assert.Contains("<b>Mouse wheel</b> to zoom camera.", panel.bodyLbl.text);
		Assert.DoesNotContain("pause", panel.bodyLbl.text);
		tutorial.Advance();
		Assert.EndsWith("<b>[Space]</b> to pause/unpause.", panel.bodyLbl.text);
		string advanced = panel.bodyLbl.text;

		panel.UnInitGame();
		panel.InitGame();
		panel.ShowFull();
		Assert.Equal(advanced, panel.bodyLbl.text);

		int players = Game.instance.playerManager.players.Count;
		panel.ClickAddPlayer();
		Assert.Equal(players + 1, Game.instance.playerManager.players.Count);
		Assert.Equal(players, Game.instance.playerManager.players.Last().gameId);
		Assert.IsType<AddPlayerUserCommand>(me.userCommands.Last());
	}

	[Fact]
	public void J51_BlackoutDialogueNextAdvances_ConstructionOkSeen_ObjectiveRowTicks()
	{
		TestScene.PlayGame();
		var objective = new GameObjective { dialogueId = TutorialDialogueID.T1_SpeedControls };
		TutorialManager2 tutorial = StartTutorial(
			new TutorialSegment { dialogueId = TutorialDialogueID.T1_ExplainGlobalEnergy2, focusItemTypeId = ItemID.GOLD },
			new TutorialSegment { dialogueId = TutorialDialogueID.T1_MouseControls, focusNaturalResourceTypeId = NaturalResourceID.COAL, objectives = { objective } },
			new TutorialSegment { dialogueId = TutorialDialogueID.T1_SpeedControls });
		tutorial.Advance();

		var overlay = new GameObject("Overlay").AddComponent<TutorialBlackoutDialogueOverlayUI>();
		overlay.Init(tutorial.currentSegment);
		Assert.Equal("Your buildings need energy. This is the energy of your whole colony.", overlay.bodyLbl.text);
		Assert.Same(IconManager.instance.GetSpriteIcon(ItemID.GOLD), overlay.bodyImg.sprite);
		Assert.True(overlay.nextBtn.gameObject.activeSelf);
		overlay.ClickNext();
		Assert.Equal(TutorialDialogueID.T1_MouseControls, tutorial.currentSegment.dialogueId);
		overlay.Init(tutorial.currentSegment);
		Assert.Same(IconManager.instance.GetSpriteIcon(NaturalResourceID.COAL), overlay.bodyImg.sprite);
		Assert.False(overlay.nextBtn.gameObject.activeSelf);
		tutorial.Advance();
		overlay.Init(tutorial.currentSegment);
		Assert.False(overlay.bodyImg.gameObject.activeSelf);

		ProjectRomeUser.me.hasSeenOverlayWatchtowerUpgrade = false;
		var construction = new GameObject("Construction").AddComponent<TutorialBlackoutDialogueConstructionOverlayUI>();
		construction.CustomInit(TutorialDialogueID._Overlay_WatchtowerUpgrade);
		Assert.Equal("Watchtowers can now be upgraded.", construction.bodyLbl.text);
		Assert.False(construction.nextBtn.gameObject.activeSelf);
		construction.ClickOk();
		Assert.False(construction.gameObject.activeSelf);
		ProjectRomeUser.Load();
		Assert.True(ProjectRomeUser.me.hasSeenOverlayWatchtowerUpgrade);

		var row = ResourceSingleton<AssetPoolManager>.Instance.Get<TutorialDialoguePanelGameObjectiveRowUI>();
		row.tickCompleteSFX = "TickComplete";
		row.Init(objective);
		row.Activate(overlay.transform);
		Assert.Equal("Slow the game down, speed it up or pause it.", row.titleLbl.text);
		Assert.False(row.tickGrp.activeSelf);
		objective.SetComplete(true);
		Assert.True(row.tickGrp.activeSelf);
		Assert.Equal("play TickComplete", MasterAudio.log.Last());
		objective.SetComplete(false);
		Assert.False(row.tickGrp.activeSelf);
		row.Deactivate();
		objective.SetComplete(true);
		Assert.False(row.tickGrp.activeSelf);
	}
}

/*
 * Drives the game's start and its framework UI through click methods and StandIn's frame, time and
 * key controls, then checks labels, active groups and the current window. Program.Main must end on
 * the main menu. The story intro, tutorial dialogue panel, help window and key bindings window are
 * stepped page by page, and a few small widgets are checked on their own. Every test but J02
 * starts with TestScene.Build.
 */
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using MiroRix.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J02_J07_StartAndFrameworkTests
{
	/// <summary>
	/// Uses the default includeInactive of false, then keeps only direct children of holder, so
	/// rows nested deeper are left out.
	/// </summary>
	static T[] ActiveChildren<T>(Transform holder) where T : Component
	{
		return holder.GetComponentsInChildren<T>().Where(c => c.transform.parent == holder).ToArray();
	}

	[Fact]
	public void J02_Example_PrintsMainMenuOpen()
	{
		// Points Application.persistentDataPath, and with it the PlayerPrefs file, at
		// TestScene.DataPath instead of a folder in the user's profile.
		System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", TestScene.DataPath);
		string screen = TestScene.Console(Program.Main);
		// The screen dump puts a child two spaces in, under its parent's name.
		Assert.Contains("WindowManager" + System.Environment.NewLine + "  MainMenuWindow" + System.Environment.NewLine, screen);
		Assert.IsType<MainMenuWindow>(WindowManager.instance.currentWindow);
	}

	[Fact]
	public void J03_StoryIntro_TwoPagesThenCloses_MusicPlayedAndFaded()
	{
		TestScene.Build();
		int logStart = MasterAudio.log.Count;
		var window = WindowManager.instance.OpenWindow<StoryIntroWindow>();

		Assert.Equal("The Story So Far (1/2)", window.titleLbl.text);
		Assert.Equal("Your colony ship has crossed the void and reached a new world.", window.mainLbl.text);
		Assert.True(window.nextGrp.activeSelf);
		Assert.False(window.beginGrp.activeSelf);

		window.ClickNext();
		Assert.Equal("The Story So Far (2/2)", window.titleLbl.text);
		Assert.False(window.nextGrp.activeSelf);
		Assert.True(window.beginGrp.activeSelf);

		window.ClickBegin();
		// Unity-style == makes the destroyed window equal null, while the reference still serves
		// to read storySoFarMusic below.
		Assert.True(window == null);
		Assert.Null(WindowManager.instance.currentWindow);
		// Only log entries added since logStart count: the music is played once, then faded on
		// Begin.
		Assert.Equal(new[] { "play " + window.storySoFarMusic, "fade " + window.storySoFarMusic }, MasterAudio.log.Skip(logStart));
	}

	[Fact]
	public void J04_TutorialDialogue_NextToLastTextThenHide()
	{
		// The tutorial's control segments show in the panel once its energy segments are gone on from.
		TestScene.Build();
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.TUTORIAL_1), ScenarioDifficulty.NORMAL, false, null, 0);
		for (int i = 0; i < 4; i++)
		{
			GameUI.instance.tutorialBlackoutDialogueGlobalEnergyOverlayUI.ClickNext();
		}
		var panel = GameUI.instance.tutorialDialogueOverlayPanelUI;
		// The segment has a single page, so Next is hidden and Hide is shown.
		Assert.Equal(("Use the keyboard to move and rotate the camera.", false, true), (panel.bodyLbl.text, panel.nextBtn.gameObject.activeSelf, panel.hideBtn.gameObject.activeSelf));
		// Hiding moves the tutorial on to its next segment.
		panel.ClickHide();
		Assert.Equal(TutorialDialogueID.T1_MouseControls, Game.instance.tutorialManager2.currentSegment.dialogueId);

		// Three custom pages; the hotkey tag on the last is rewritten to bold, as the check after
		// two Next clicks shows.
		panel.Init(new System.Collections.Generic.List<string> { "one", "two", "three <hotkey>R</hotkey>" });
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal("one", panel.bodyLbl.text);
		Assert.True(panel.nextBtn.gameObject.activeSelf);

		panel.ClickNext();
		panel.ClickNext();
		Assert.Equal("three <b>R</b>", panel.bodyLbl.text);
		Assert.False(panel.nextBtn.gameObject.activeSelf);
		Assert.True(panel.hideBtn.gameObject.activeSelf);

		// This Hide moves the tutorial from T1_MouseControls to T1_SpeedControls, whose text
		// replaces the custom pages; the Hide after it closes the panel.
		panel.ClickHide();
		Assert.Equal(("Slow the game down, speed it up or pause it.", TutorialDialogueID.T1_SpeedControls), (panel.bodyLbl.text, Game.instance.tutorialManager2.currentSegment.dialogueId));
		panel.ClickHide();
		Assert.False(panel.gameObject.activeSelf);
	}

	[Fact]
	public void J05_HelpWindow_CategoriesContentAndCloseToMainMenu()
	{
		TestScene.Build();
		var window = WindowManager.instance.OpenWindow<HelpWindow>();

		var rows = ActiveChildren<HelpWindowCategoryRowUI>(window.categoryHolderTfm);
		Assert.Equal(new[] { "Getting Started", "Roads and Paths", "Understanding Energy", "Territory and Map", "Research" }, rows.Select(r => r.mainLbl.text));
		// The first category is selected on opening and sets the title.
		Assert.True(rows[0].mainTgl.isOn);
		Assert.Equal("Getting Started", window.titleLbl.text);
		// Slot 1 has no header term: only its text row shows.
		Assert.Equal(new[] { "Welcome", "Your colony starts around its headquarters.", "Place buildings from the construction panel.", "Time", "Pause or speed up time from the top bar." },
			ActiveChildren<AssetPoolItem>(window.contentHolderTfm).Select(LabelOf));

		// Goes through the toggle's group, which turns row 0 off, and the new row's content
		// replaces the old.
		rows[1].mainTgl.isOn = true;
		Assert.False(rows[0].mainTgl.isOn);
		Assert.Equal("Roads and Paths", window.titleLbl.text);
		var content = ActiveChildren<AssetPoolItem>(window.contentHolderTfm);
		Assert.Equal(12, content.Length);
		var image = Assert.IsType<HelpWindowContentsImageRowUI>(content.Last());
		// The name is the Resources path, because Resources.Load names its placeholder after the
		// path it was given.
		Assert.Equal("UI/Help/help_101", image.contentImg.texture.name);

		window.ClickClose();
		Assert.IsType<MainMenuWindow>(WindowManager.instance.currentWindow);
		// Closing releases the content rows, so none stay active under the holder.
		Assert.Empty(ActiveChildren<AssetPoolItem>(window.contentHolderTfm));
	}

	/// <summary>
	/// Header rows and text rows keep their text in contentLbl; any other row type fails the cast.
	/// </summary>
	static string LabelOf(AssetPoolItem row)
	{
		return row is HelpWindowContentsHeaderRowUI header ? header.contentLbl.text : ((HelpWindowContentsTextRowUI)row).contentLbl.text;
	}

	[Fact]
	public void J06_KeyBindings_RebindWarnCancelReset()
	{
		TestScene.Build();
		var window = WindowManager.instance.OpenWindow<KeyBindingsWindow>();
		// Two seconds, so that StandIn.Seconds(2.1f) below runs past it.
		window.alreadyAssignedUI.showTime = 2f;
		var rows = ActiveChildren<KeyBindingsWindowBindingRowUI>(window.rowHolderTfm);
		Assert.Equal(7, rows.Length);
		var sculpt = rows[0];
		Assert.Equal("Sculpt", sculpt.titleLbl.text);
		Assert.Equal("Alpha1", sculpt.hotkeyLbl.text);
		Assert.False(sculpt.resetBtn.gameObject.activeSelf);

		sculpt.ClickEdit();
		// The key is held for one frame only, so later frames don't read it as pressed again.
		StandIn.PressKey(KeyCode.R);
		StandIn.Frame();
		StandIn.ReleaseKey(KeyCode.R);
		Assert.Equal("R", sculpt.hotkeyLbl.text);
		Assert.True(sculpt.resetBtn.gameObject.activeSelf);
		Assert.True(sculpt.editGrp.activeSelf);

		// Alpha2 is already Paint terrain's key: the warning shows and both rows are marked, yet
		// sculpt keeps Alpha2, as the check after Escape shows.
		sculpt.ClickEdit();
		StandIn.PressKey(KeyCode.Alpha2);
		StandIn.Frame();
		StandIn.ReleaseKey(KeyCode.Alpha2);
		Assert.True(window.alreadyAssignedUI.gameObject.activeSelf);
		Assert.Equal("Alpha2 already assigned to <b>Paint terrain</b>", window.alreadyAssignedUI.mainLbl.text);
		Assert.True(sculpt.duplicateBackgroundGrp.activeSelf);
		Assert.True(rows[1].duplicateBackgroundGrp.activeSelf);
		StandIn.Seconds(2.1f);
		Assert.False(window.alreadyAssignedUI.gameObject.activeSelf);

		sculpt.ClickEdit();
		// Escape cancels the edit, leaving the Alpha2 binding in place.
		StandIn.PressKey(KeyCode.Escape);
		StandIn.Frame();
		StandIn.ReleaseKey(KeyCode.Escape);
		Assert.True(sculpt.editGrp.activeSelf);
		Assert.Equal("Alpha2", sculpt.hotkeyLbl.text);

		// Reset restores the default Alpha1 and removes the duplicate mark from row 1.
		sculpt.ClickReset();
		Assert.Equal("Alpha1", sculpt.hotkeyLbl.text);
		Assert.False(sculpt.resetBtn.gameObject.activeSelf);
		Assert.False(rows[1].duplicateBackgroundGrp.activeSelf);

		// A binding is kept in the profile: shown on reopening, and the key that works in the editor.
		sculpt.ClickEdit();
		J52_J62_J74_MapEditorTests.Press(KeyCode.R);
		WindowManager.instance.CloseWindow(window);
		MapEditorUI editor = J52_J62_J74_MapEditorTests.Editor();
		window = WindowManager.instance.OpenWindow<KeyBindingsWindow>();
		sculpt = ActiveChildren<KeyBindingsWindowBindingRowUI>(window.rowHolderTfm)[0];
		Assert.Equal("R", sculpt.hotkeyLbl.text);
		// With sculpt moved to R, Alpha1 gives the plain select state and R gives the sculpt
		// state.
		J52_J62_J74_MapEditorTests.Press(KeyCode.Alpha1);
		Assert.IsType<InputGodSelectState>(InputManager.instance.currentInputState);
		J52_J62_J74_MapEditorTests.Press(KeyCode.R);
		Assert.IsType<InputGodSculptState>(InputManager.instance.currentInputState);
		sculpt.ClickReset();
		WindowManager.instance.CloseWindow(window);
		// After the reset and the close, the profile holds the default key again.
		Assert.Equal(KeyCode.Alpha1, ProjectRomeUser.me.hotKeys[HotKeyID.MapEditorSelectGodSculpt]);
	}

	[Fact]
	public void J07_SmallWidgets()
	{
		TestScene.Build();

		var modeRow = ResourceSingleton<AssetPoolManager>.Instance.Get<FullScreenModeRowUI>();
		FullScreenMode clicked = FullScreenMode.ExclusiveFullScreen;
		modeRow.Init(FullScreenMode.Windowed);
		// The handler receives the mode the row was set up with.
		modeRow.onClick += mode => clicked = mode;
		modeRow.Click();
		Assert.Equal("Windowed", modeRow.mainLbl.text);
		Assert.Equal(FullScreenMode.Windowed, clicked);

		var fps = new GameObject("FPS").AddComponent<FPSMeter>();
		// Time moves on 0.6 seconds, after which the meter's label shows a positive count.
		StandIn.Seconds(0.6f);
		Assert.True(int.Parse(fps.countLbl.text) > 0);

		var helpGo = new GameObject("Help");
		var image = helpGo.AddComponent<Image>();
		var button = helpGo.AddComponent<Button>();
		var autoHelp = helpGo.AddComponent<AutoHelpButton>();
		autoHelp.highlightCol = new Color(1f, 0f, 0f);
		// After one frame the image takes highlightCol; a click on the button sets it back to
		// white.
		StandIn.Frame();
		Assert.Equal(new Color(1f, 0f, 0f), image.color);
		button.onClick.Invoke();
		Assert.Equal(Color.white, image.color);

		var filter = new GameObject("Filter").AddComponent<Collider2DRaycastFilter>();
		// On a fresh object the stub's default rectangle is 100 by 100 at the origin, and with no
		// camera a screen point is a world point: (50,50) lies inside, (150,50) past the right
		// edge.
		Assert.True(filter.IsRaycastLocationValid(new Vector2(50f, 50f), null));
		Assert.False(filter.IsRaycastLocationValid(new Vector2(150f, 50f), null));

		var intro = GameUI.instance.scenarioCustomIntroPanelUI;
		intro.Init("Title", "Message");
		Assert.Equal("Title", intro.titleLbl.text);
		Assert.Equal("Message", intro.bodyLbl.text);
		Assert.True(intro.gameObject.activeSelf);
		intro.ClickOK();
		Assert.False(intro.gameObject.activeSelf);
	}
}

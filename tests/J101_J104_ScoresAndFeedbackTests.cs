/*
 * Tests for posting scores, uploading multiplayer results, opening feedback links and sending bug
 * reports, all run against a local game server. WithServer starts the server, points the settings'
 * base URL at it for the body of the test, and always puts the old URL back and stops the server.
 * The server answers on its own thread, so Until keeps running frames until the expected window or
 * state shows up. Each test then stops the server partway through to check that the failure is
 * reported.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using MiroRix.UI;
using UnityEngine;
using Xunit;
using Analytics = UnityEngine.Analytics.Analytics;

public class J101_J104_ScoresAndFeedbackTests
{
	/// <summary>Runs frames until the condition holds (the server answers on its own thread).</summary>
	static void Until(Func<bool> condition)
	{
		// At most 500 frames with a 10 ms sleep after each, so about five seconds or more of frame
		// time. After that, the final assert fails the test so it does not hang.
		for (int i = 0; i < 500 && !condition(); i++)
		{
			StandIn.Frame();
			Thread.Sleep(10);
		}
		Assert.True(condition());
	}

	static T WithServer<T>(Func<Servers.GameServer, T> run)
	{
		var server = new Servers.GameServer().Start();
		string baseUrl = ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl;
		// Every request the game makes during run goes to the local server.
		ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl = server.baseUrl;
		try
		{
			return run(server);
		}
		finally
		{
			// Restored in finally, so a failing assert inside run cannot leave the settings
			// pointing at a stopped server.
			ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl = baseUrl;
			server.Stop();
		}
	}

	[Fact]
	public void J101_ScoreZipIsSubmittedThenTheGameCompleteWindowOpens()
	{
		TestScene.Build();
		var settings = new MapGenerationSettings { seed = 5, playerSpecs = { new MapGenerationSettings.PlayerSpec() } };
		settings.victoryConditions.Add(new ScenarioVictoryCashMoneyBalanceInfo { targetAmount = 900f });
		byte[] zip = WithServer(server =>
		{
			HighScoreManager scores = ResourceSingleton<HighScoreManager>.Instance;
			// Fetches the board first, so the test can check later that the submission clears this
			// cached copy.
			scores.FetchScores("rankings_frontier_202401", null).Send();
			Until(() => scores.HasLatestScoresByScenario("rankings_frontier_202401"));
			// The frontier is won at the first victory check: the game submits its score.
			CoreManager.instance.PlayRandomGame(settings, "frontier_202401", false, null);
			// Puts the cash above the 900 target. The 60 ticks that follow let the victory check
			// run.
			Player.me.cashMoneyData.AddAmount(1000f);
			for (int tick = 0; tick < 60; tick++) Game.instance.ProcessTick();
			var window = Assert.IsType<SubmittingHighScoreWindow>(WindowManager.instance.currentWindow);
			Assert.Equal("Submitting score...", window.messageLbl.text);
			Until(() => WindowManager.instance.currentWindow is GameCompleteWindow);
			// The window that was asserted earlier is checked after it has been replaced, to
			// confirm its label was updated when the server replied.
			Assert.Equal("Score submitted", window.messageLbl.text);
			// The board fetched before is fetched again, with the score on it.
			Assert.False(scores.HasLatestScoresByScenario("rankings_frontier_202401"));
			scores.FetchScores("rankings_frontier_202401", null).Send();
			Until(() => scores.GetMyScore("rankings_frontier_202401")?.Score == "60");

			// As host, opening the submitting window leads to the multiplayer completion window,
			// and the queued zip file is deleted.
			Game.instance.networkMode = Game.NetworkMode.Host;
			WindowManager.instance.OpenWindow<SubmittingHighScoreWindow>();
			Until(() => WindowManager.instance.currentWindow is GameCompleteMultiplayerWindow);
			Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "highscore_submit.zip")));

			// A submission the server does not take is shown, and the score stays queued.
			byte[] posted = server.PostedData("scores/submit")[0];
			server.Stop();
			WindowManager.instance.OpenWindow<SubmittingHighScoreWindow>();
			Until(() => WindowManager.instance.GetComponentInChildren<AlertWindow>() != null);
			Assert.StartsWith("Couldn't submit high score", WindowManager.instance.GetComponentInChildren<AlertWindow>().messageLbl.text);
			// A failed submission leaves the zip on disk so that it can be sent again.
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "highscore_submit.zip")));
			return posted;
		});
		using (var archive = new ZipArchive(new MemoryStream(zip)))
		using (var reader = new StreamReader(archive.GetEntry("score.json").Open()))
		{
			// The archive holds a single JSON entry with the board, the player name and the score.
			Assert.Equal("{\"board\":\"rankings_frontier_202401\",\"Name\":\"Player\",\"Score\":\"60\"}", reader.ReadToEnd());
		}
	}

	[Fact]
	public void J102_ResultUploadFillsTheBarAndReportsAFailure()
	{
		TestScene.PlayGame();
		Game.instance.multiplayerGameSettings = new MultiplayerGameSettings { gameId = "g102" };
		WithServer(server =>
		{
			var window = WindowManager.instance.OpenWindow<HighScoreSubmittingWindow>();
			// Three frames are enough for the bar to fill completely against the local server.
			StandIn.Frames(3);
			Assert.Equal(1f, window.progressImg.fillAmount);
			// The request goes to a path that contains the game id, and its body carries that id
			// too.
			Assert.Contains("\"gameId\":\"g102\"", server.Posted("multiplayer/g102").Single());
			server.Stop();
			WindowManager.instance.OpenWindow<HighScoreSubmittingWindow>();
			Until(() => WindowManager.instance.currentWindow is AlertWindow);
			Assert.StartsWith("Upload failed", ((AlertWindow)WindowManager.instance.currentWindow).messageLbl.text);
			return 0;
		});
	}

	[Fact]
	public void J103_FeedbackLinksOpenTheirPagesAndAreRecorded()
	{
		TestScene.Build();
		// Cleared so that the event list below holds only the events from this window.
		Analytics.sentEvents.Clear();
		var window = WindowManager.instance.OpenWindow<FeedbackWindow>();
		StandIn.Frame();
		window.ClickTwitter();
		Assert.Equal("http://twitter.com/examplestudio", Application.lastOpenedURL);
		window.ClickDoCommunity();
		// With the default platform, the community link opens the same page as the first link.
		Assert.Equal("http://twitter.com/examplestudio", Application.lastOpenedURL);
		ResourceSingleton<ProjectRomeSettings>.Instance.platformType = ProjectRomeSettings.PlatformType.ITCHIO;
		window.ClickDoCommunity();
		// The platform is put back before asserting, so the setting does not stay changed if the
		// next assert fails.
		ResourceSingleton<ProjectRomeSettings>.Instance.platformType = ProjectRomeSettings.PlatformType.STEAM;
		Assert.Equal("https://studio.example/community", Application.lastOpenedURL);
		window.ClickEmail();
		Assert.Equal("mailto:info@studio.example", Application.lastOpenedURL);
		// Opening the window records one event, and every click records its own event, repeats
		// included.
		Assert.Equal(new[] { "Open_Feedback", "Click_Twitter", "Click_Community", "Click_Community", "Click_Email" }, Analytics.sentEvents);
	}

	[Fact]
	public void J104_BugReportIsSentThenConfirmedBackToAnEmptyForm()
	{
		TestScene.Build();
		var panel = new GameObject("BugReportPanel").AddComponent<BugReportPanel>();
		string posted = WithServer(server =>
		{
			panel.mainIpt.text = "The harbour floods";
			panel.ClickSubmit();
			// While sending, the text field and submit button are hidden and the sending group is
			// shown.
			Assert.True(panel.sendingGrp.activeSelf && !panel.mainIpt.gameObject.activeSelf && !panel.submitBtn.gameObject.activeSelf);
			Until(() => panel.sentGrp.activeSelf);
			// The server receives exactly the text typed into the field.
			return server.Posted("bugreports").Single();
		});
		Assert.Equal("The harbour floods", posted);
		Assert.False(panel.sendingGrp.activeSelf);
		panel.ClickConfirmSent();
		// Confirming clears the text and brings the empty form back.
		Assert.Equal("", panel.mainIpt.text);
		Assert.True(panel.mainIpt.gameObject.activeSelf && panel.submitBtn.gameObject.activeSelf && !panel.sentGrp.activeSelf);
	}
}

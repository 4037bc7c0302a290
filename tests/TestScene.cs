using System;
using System.IO;
using MiroRix.UI;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the scene as the example does, after tearing down the one before (its pool of rows
/// too), and runs its first frame. The user profile goes to a folder of the test run's own.
/// </summary>
public static class TestScene
{
	public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId);

	static GameObject[] roots = new GameObject[0];

	public static void Build()
	{
		System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		foreach (Component old in new Component[] { WindowManager.instance, GameUI.instance, CameraManager.instance, CoreManager.instance, ResourceSingleton<AssetPoolManager>.Instance })
		{
			if (old != null) UnityEngine.Object.Destroy(old.gameObject);
		}
		foreach (GameObject old in roots)
		{
			UnityEngine.Object.Destroy(old);
		}
		roots = Scene.Build();
		StandIn.Frame();
	}

	/// <summary>
	/// A new game with its floor, scenario, market, victory data and codex, and the local player in
	/// it; the user profile is loaded as at the start.
	/// </summary>
	public static Player NewGame()
	{
		System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		ProjectRomeUser.Load();
		var game = new Game();
		game.floorData = new FloorData { tiles = new FloorTile[0] };
		game.scenarioData = new ScenarioData();
		game.marketData = new MarketData();
		game.victoryData = new VictoryData();
		game.GenerateLatestCodex(false);
		Player.me = NewPlayer(0, "Me");
		return Player.me;
	}

	/// <summary>
	/// The scene, with a game of the core scenario running in it; returns the local player.
	/// </summary>
	public static Player PlayGame()
	{
		Build();
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B), ScenarioDifficulty.NORMAL, false, null, 0);
		return Player.me;
	}

	/// <summary>
	/// Stands the entity on the floor tile at (x, y) and puts it in the game, as the game puts a
	/// map's entity on its layer.
	/// </summary>
	public static T Place<T>(T entity, int x, int y) where T : Entity
	{
		Game.instance.AddEntityOnLayer(entity, Game.instance.floorData.GetFloorTile(new FloorIntVector2(x, y)).layers[0]);
		return entity;
	}

	/// <summary>The pointer moves over world (x, y); a frame runs.</summary>
	public static void PointAt(float x, float y)
	{
		StandIn.mousePosition = CameraManager.instance.cam.WorldToScreenPoint(new Vector3(x, y, 0f));
		StandIn.Frame();
	}

	public static void Click(float x, float y)
	{
		PointAt(x, y);
		StandIn.ClickMouseButton(0);
		StandIn.Frame();
	}

	public static Player NewPlayer(byte gameId, string name)
	{
		var player = new Player();
		player.OnCreation(gameId, name);
		Game.instance.playerManager.players.Add(player);
		return player;
	}

	/// <summary>What the action writes to the console (where the engine stand-in logs).</summary>
	public static string Console(Action action)
	{
		var log = new StringWriter();
		var console = System.Console.Out;
		var error = System.Console.Error;
		System.Console.SetOut(log);
		System.Console.SetError(log);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(console);
			System.Console.SetError(error);
		}
		return log.ToString();
	}
}

using System;
using System.IO;
using MiroRix.UI;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the scene as the example does, after tearing down the one before, and runs its first
/// frame. The user profile goes to a folder of the test run's own.
/// </summary>
public static class TestScene
{
	public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId);

	public static void Build()
	{
		System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		foreach (Component old in new Component[] { WindowManager.instance, GameUI.instance, CoreManager.instance })
		{
			if (old != null) UnityEngine.Object.Destroy(old.gameObject);
		}
		Scene.Build();
		StandIn.Frame();
	}

	/// <summary>What the action writes to the console (where the engine stand-in logs).</summary>
	public static string Console(Action action)
	{
		var log = new StringWriter();
		var console = System.Console.Out;
		System.Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(console);
		}
		return log.ToString();
	}
}

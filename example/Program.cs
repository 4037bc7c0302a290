// The start: does Unity's part and no more. It creates the scene's root objects, lets the engine
// stand-in run frames, and prints the screen.
using System;
using MiroRix.UI;
using UnityEngine;

public static class Scene
{
	/// <summary>The scene's root objects, as Unity creates them when the scene loads.</summary>
	public static GameObject[] Build()
	{
		var windowManager = new GameObject("WindowManager");
		windowManager.AddComponent<WindowManager>();
		var gameUI = new GameObject("GameUI");
		gameUI.AddComponent<GameUI>();
		var world = new GameObject("World");
		world.AddComponent<CameraManager>();
		world.AddComponent<GameRender>();
		world.AddComponent<InputManager>();
		var coreManager = new GameObject("CoreManager");
		coreManager.AddComponent<CoreManager>();
		StandIn.SceneLoaded("Main");
		return new[] { windowManager, gameUI, world, coreManager };
	}
}

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		StandIn.Frames(2);
		Console.Write(StandIn.Screen());
	}
}

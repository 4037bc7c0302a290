using System.Collections.Generic;
using MiroRix.UI;

/// <summary>
/// The start of the program, created with the scene: it loads the user profile, opens the main
/// menu, knows whether a game or the scenario editor is running, and hosts coroutines for classes
/// that are not behaviours.
/// </summary>
public class CoreManager : BaseMonoBehaviour
{
	public enum Mode
	{
		MAIN_MENU,
		GAME,
		SCENARIO_EDITOR,
	}

	public static CoreManager instance;

	public Mode mode = Mode.MAIN_MENU;
	/// <summary>
	/// The version of the build that wrote the save being read.
	/// </summary>
	public int currentDeserialiseBundleVersion;
	/// <summary>
	/// Lets the next load alone skip the check that the save's mods are active.
	/// </summary>
	public bool injectIsBypassingModVerification;
	/// <summary>
	/// The mods of a save that could not be loaded because other mods are active.
	/// </summary>
	public List<ModInstance> queuedChangedModInstances;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
		ProjectRomeUser.Load();
	}

	//---------------------------------------------------------------------------------------------------
	void Start()
	{
		WindowManager.instance.OpenWindow<MainMenuWindow>();
	}

	//---------------------------------------------------------------------------------------------------
	public bool IsInGame()
	{
		return mode == Mode.GAME;
	}

	//---------------------------------------------------------------------------------------------------
	public bool IsInScenarioEditor()
	{
		return mode == Mode.SCENARIO_EDITOR;
	}
}

/*
 * Lets the player choose sandbox rules for test-playing a user scenario, opened either from the
 * main menu or from the map editor. Each rule is a set of toggles. A Refresh method copies the
 * stored setting into its toggles with isSettingToggles raised so the Click handlers ignore the
 * resulting events. A Click handler passes a user's choice to a Change method, which stores it in
 * sandboxGameSettings. Some rules constrain others: the scenario and AI choice can lock territory,
 * territory gates fog of war, and market gates unlimited space ports. Play saves the user and
 * starts the test game, while back or close opens the window the mode came from.
 */
using MiroRix.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

//*****************************************************************************************************
public class TestScenarioSandboxWindow : ProjectRomeWindow
{
	/// <summary>
	/// Where the window was opened from. It selects the back target and how the scenario is loaded
	/// and started.
	/// </summary>
	public enum Mode
	{
		MainMenu,
		MapEditor
	}

	/// <summary>
	/// Open parameters. ProcessOpen casts to this type, so opening with any other WindowParams type
	/// throws an InvalidCastException.
	/// </summary>
	public class Param : WindowParams
	{
		public Mode mode;
		/// <summary>
		/// Only read in MainMenu mode, where it names the user scenario to load and play. The map
		/// editor mode uses the editor's current scenario instead.
		/// </summary>
		public string scenarioFilename;
	}

	[Header("AI Players")]
	public GameObject aiGrp;
	/// <summary>
	/// After RefreshAI, at most one of these four is on, matching the stored AI setting.
	/// </summary>
	public Toggle aiOffTgl;
	public Toggle aiCasualTgl;
	public Toggle aiNormalTgl;
	public Toggle aiHardTgl;

	[Header("Fog Of War")]
	public Toggle fogOfWarOnTgl;
	public Toggle fogOfWarOffTgl;

	[Header("Territory")]
	public Toggle territoryOnTgl;
	public Toggle territoryOffTgl;

	[Header("Market")]
	public Toggle marketOnTgl;
	public Toggle marketOffTgl;

	[Header("Tech Research")]
	public Toggle techResearchNoneTgl;
	public Toggle techResearchAllTgl;

	[Header("Free Construction")]
	public Toggle freeConstructionOnTgl;
	public Toggle freeConstructionOffTgl;

	[Header("Free Land Routes")]
	public Toggle freeLandRoutesOnTgl;
	public Toggle freeLandRoutesOffTgl;

	[Header("Unlimited Space Ports")]
	public TextMeshProUGUI unlimitedSpacePortsLbl;
	public TextMeshProUGUI unlimitedSpacePortsToggleOnLbl;
	public TextMeshProUGUI unlimitedSpacePortsToggleOffLbl;
	public Toggle unlimitedSpacePortsOnTgl;
	public Toggle unlimitedSpacePortsOffTgl;

	[Header("Unlimited Monuments")]
	public Toggle unlimitedMonumentsOnTgl;
	public Toggle unlimitedMonumentsOffTgl;

	[Header("Unrestricted Elevated Rail")]
	public Toggle unrestrictedElevatedRailOnTgl;
	public Toggle unrestrictedElevatedRailOffTgl;

	[Header("Free Resource Creation")]
	public Toggle freeResourceCreationOnTgl;
	public Toggle freeResourceCreationOffTgl;

	public Color disabledLabelCol;

	/// <summary>
	/// The user's stored test-sandbox settings. Every Change method writes here, and PlayGame
	/// passes them to the game.
	/// </summary>
	SandboxGameSettings sandboxGameSettings;
	Param param;
	/// <summary>
	/// Starts true and is cleared in OnOpenComplete. Each Refresh method raises it while writing
	/// isOn, because setting isOn fires onValueChanged and would otherwise re-enter the Click
	/// handlers and store values back.
	/// </summary>
	bool isSettingToggles = true;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		// ChangeTerritory turns fog of war off only by switching this toggle on, and this listener
		// is what turns that switch into a stored OFF setting.
		fogOfWarOffTgl.onValueChanged.AddListener(ClickFogOfWarOff);
	}

	//---------------------------------------------------------------------------------------------------
	private void DoBack()
	{
		// Back opens the scenario manager from the main menu and the scenario menu from the map
		// editor.
		switch (param.mode)
		{
			case Mode.MainMenu: WindowManager.instance.OpenWindow<ScenarioManagerWindow>(); break;
			case Mode.MapEditor: WindowManager.instance.OpenWindow<ScenarioMenuWindow>(); break;
		}
	}

	//---------------------------------------------------------------------------------------------------
	protected override void OnRightClick()
	{
		// Right-click acts as the back button.
		DoBack();
	}

	//---------------------------------------------------------------------------------------------------
	protected override System.Collections.IEnumerator ProcessOpen(WindowParams parameters)
	{
		// Must come first, because RefreshAI and the back and play paths read param.mode.
		param = (Param)parameters;
		ProjectRomeUser.me.VerifyLastSelectedMods();

		sandboxGameSettings = ProjectRomeUser.me.testScenarioSandboxGameSettings;
		// In the editor the scenario being edited is tested, while from the main menu the saved
		// user scenario is loaded by filename. IsMilitary may read this field, so it is set before
		// the refreshes below.
		sandboxGameSettings.loadedScenario = param.mode == Mode.MapEditor ? Game.instance.editorCurrentScenarioGame : ResourceSingleton<ScenarioManager>.Instance.GetUserScenario(param.scenarioFilename);

		// initialise setting that are not currently exposed on this window though will be later
		sandboxGameSettings.unrestrictedElevatedRail = GameSettingUnrestrictedElevatedRail.OFF;
		sandboxGameSettings.unlimitedMonumentsSetting = GameSettingUnlimitedMonuments.OFF;

		// Runs after the forced values above, so the monuments and elevated rail toggles show OFF
		// on every open.
		RefreshAll();
		// The window opens on its scenario: played against the AI chosen before, it keeps its territory.
		RefreshTerritoryEnabled();
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	protected override void OnOpenComplete()
	{
		base.OnOpenComplete();
		// From here on, toggle events are treated as user input.
		isSettingToggles = false;
	}

	//---------------------------------------------------------------------------------------------------
	public override void FinaliseDestroy()
	{
		// Writes PlayerPrefs to disk as the window is destroyed.
		PlayerPrefs.Save();
		base.FinaliseDestroy();
	}

	//---------------------------------------------------------------------------------------------------
	private void PlayGame()
	{
		// Saves the user before the game is started, since the settings object was taken from that
		// user.
		ProjectRomeUser.me.Save();
		// Both play paths test a user scenario, so the type is set to User before the settings are
		// handed on.
		sandboxGameSettings.scenarioGameType = ScenarioGame.Type.User;
		if (param.mode == Mode.MainMenu)
		{
			// The game is started from the close callback, so it begins only after this window has
			// closed. A failure to start is logged, not shown to the player.
			SetCloseFunc(delegate ()
			{
				try
				{
					CoreManager.instance.PlayTestSandbox(param.scenarioFilename, ScenarioGame.Type.User, sandboxGameSettings.aiSetting.ToDifficulty(), sandboxGameSettings);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			});
			CloseSelf();
		}
		else if (param.mode == Mode.MapEditor)
		{
			// From the editor, the scenario is first saved under the fixed name _last_tested. The
			// close callback then plays that same filename once the saving window closes.
			WindowManager.instance.OpenWindow<SavingScenarioWindow>(new SavingScenarioWindowParams()
			{
				scenarioType = ScenarioGame.Type.User,
				scenarioFilename = "_last_tested",
				closeFunc = delegate ()
				{
					try
					{
						CoreManager.instance.PlayTestSandbox("_last_tested", ScenarioGame.Type.User, sandboxGameSettings.aiSetting.ToDifficulty(), sandboxGameSettings);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			});
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>re-synch all the options with the current settings</summary>
	private void RefreshAll()
	{
		// Each call syncs one rule's toggles. RefreshTerritory and RefreshMarket also reapply the
		// locks they place on fog of war and unlimited space ports.
		RefreshAI();
		RefreshTechResearch();
		RefreshFogOfWar();
		RefreshTerritory();
		RefreshMarket();
		RefreshFreeConstruction();
		RefreshFreeLandRoutes();
		RefreshUnlimitedSpacePorts();
		RefreshUnlimitedMonuments();
		RefreshUnrestrictedElevatedRail();
		RefreshFreeResourceCreation();
	}

	#region AI
	//---------------------------------------------------------------------------------------------------
	private void ChangeAI(GameSettingAI gameSettingAI)
	{
		// The AI choice can lock or free the territory toggles, so the lock is rechecked at once.
		sandboxGameSettings.aiSetting = gameSettingAI;
		RefreshTerritoryEnabled();
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshAI()
	{
		if (param.mode == Mode.MainMenu)
		{
			// Looked up again by filename rather than read from
			// sandboxGameSettings.loadedScenario, which ProcessOpen filled from the same call.
			ScenarioGame scenario = ResourceSingleton<ScenarioManager>.Instance.GetUserScenario(param.scenarioFilename);
			// The AI choice is shown only for scenarios with more than one player. With one player
			// the group is hidden, but the stored AI setting is still passed to the game by
			// PlayGame.
			aiGrp.SetActive(scenario.scenarioData.players.Count > 1);
		}
		else if (param.mode == Mode.MapEditor)
		{
			aiGrp.SetActive(Game.instance.editorCurrentScenarioGame.scenarioData.players.Count > 1);
		}

		// Raised so the four writes below don't reach the Click handlers.
		isSettingToggles = true;
		aiOffTgl.isOn = sandboxGameSettings.aiSetting == GameSettingAI.OFF;
		aiCasualTgl.isOn = sandboxGameSettings.aiSetting == GameSettingAI.CASUAL;
		aiNormalTgl.isOn = sandboxGameSettings.aiSetting == GameSettingAI.NORMAL;
		aiHardTgl.isOn = sandboxGameSettings.aiSetting == GameSettingAI.HARD;
		isSettingToggles = false;
	}
	#endregion

	#region Tech Research
	//---------------------------------------------------------------------------------------------------
	private void ChangeTechResearch(GameSettingTechResearch gameSettingTechResearch)
	{
		sandboxGameSettings.techResearchSetting = gameSettingTechResearch;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshTechResearch()
	{
		isSettingToggles = true;
		techResearchNoneTgl.isOn = sandboxGameSettings.techResearchSetting == GameSettingTechResearch.NONE;
		techResearchAllTgl.isOn = sandboxGameSettings.techResearchSetting == GameSettingTechResearch.ALL;
		isSettingToggles = false;
	}
	#endregion

	#region Fog Of War
	//---------------------------------------------------------------------------------------------------
	private void ChangeFogOfWar(GameSettingFogOfWar newFogOfWarSetting)
	{
		sandboxGameSettings.fogOfWarSetting = newFogOfWarSetting;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshFogOfWar()
	{
		isSettingToggles = true;
		fogOfWarOnTgl.isOn = sandboxGameSettings.fogOfWarSetting == GameSettingFogOfWar.ON;
		fogOfWarOffTgl.isOn = sandboxGameSettings.fogOfWarSetting == GameSettingFogOfWar.OFF;
		isSettingToggles = false;
	}

	//---------------------------------------------------------------------------------------------------
	private bool IsMilitary()
	{
		// With a non-default scenarioGameType, the loaded scenario's player list decides, and more
		// than one player counts as military. With the default type, the scenario manager is asked
		// by scenarioId instead.
		if (sandboxGameSettings.scenarioGameType != default(ScenarioGame.Type))
		{
			return sandboxGameSettings.loadedScenario.scenarioData.players.Count > 1;
		}
		else
		{
			return ResourceSingleton<ScenarioManager>.Instance.IsMilitaryScenario(sandboxGameSettings.scenarioId);
		}
	}
	#endregion

	#region Territory
	/// <summary>called when user switches to a new scenario or changes the ai setting.  in some instances we disable territory.</summary>
	private void RefreshTerritoryEnabled()
	{
		// Example: in a two-player scenario with the AI on NORMAL, territory is forced to DEFAULT
		// and both territory toggles are disabled. Setting the AI to OFF re-enables them but
		// leaves territory at DEFAULT until the user changes it.
		if ((IsMilitary() && sandboxGameSettings.aiSetting != GameSettingAI.OFF))
		{
			// ChangeTerritory stores DEFAULT and re-enables the fog of war on toggle.
			// RefreshTerritory then moves the territory toggles to match without firing their
			// handlers.
			ChangeTerritory(GameSettingTerritory.DEFAULT);
			RefreshTerritory();
			territoryOnTgl.interactable = territoryOffTgl.interactable = false;
		}
		else
		{
			// let user choose
			territoryOnTgl.interactable = territoryOffTgl.interactable = true;
		}
	}

	//---------------------------------------------------------------------------------------------------
	private void ChangeTerritory(GameSettingTerritory newTerritorySetting)
	{
		sandboxGameSettings.territorySetting = newTerritorySetting;

		// don't allow fog of war if territory off
		if (newTerritorySetting == GameSettingTerritory.OFF)
		{
			// This switches the toggle, not the setting. ClickFogOfWarOff, reached through
			// onValueChanged, stores OFF. While isSettingToggles is raised, the toggle moves but
			// the stored fog setting is left as it was.
			fogOfWarOffTgl.isOn = true;
		}
		// Fog of war can only be switched on while territory is DEFAULT. With territory OFF, the
		// on toggle is greyed out.
		fogOfWarOnTgl.interactable = sandboxGameSettings.territorySetting == GameSettingTerritory.DEFAULT;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshTerritory()
	{
		isSettingToggles = true;
		territoryOnTgl.isOn = sandboxGameSettings.territorySetting == GameSettingTerritory.DEFAULT;
		territoryOffTgl.isOn = sandboxGameSettings.territorySetting == GameSettingTerritory.OFF;
		isSettingToggles = false;
		// Applied after the flag is lowered, which is fine because changing interactable fires no
		// toggle event.
		fogOfWarOnTgl.interactable = sandboxGameSettings.territorySetting == GameSettingTerritory.DEFAULT;
	}
	#endregion

	#region Market
	//---------------------------------------------------------------------------------------------------
	private void ChangeMarket(GameSettingMarket newMarketSetting)
	{
		sandboxGameSettings.marketSetting = newMarketSetting;

		// update dependencies
		RefreshUnlimitedSpacePortsAvailable();
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshMarket()
	{
		isSettingToggles = true;
		marketOnTgl.isOn = sandboxGameSettings.marketSetting == GameSettingMarket.ON;
		marketOffTgl.isOn = sandboxGameSettings.marketSetting == GameSettingMarket.OFF;
		isSettingToggles = false;

		// if market is off, unlimited space ports is locked off
		RefreshUnlimitedSpacePortsAvailable();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>depending on whether market is off and unlimited space ports can be played with, greys out option</summary>
	private void RefreshUnlimitedSpacePortsAvailable()
	{
		// Both space ports toggles and their three labels follow the market: usable and white when
		// it is ON, greyed and disabledLabelCol when it is not.
		unlimitedSpacePortsOnTgl.interactable = unlimitedSpacePortsOffTgl.interactable = sandboxGameSettings.marketSetting == GameSettingMarket.ON;
		unlimitedSpacePortsLbl.color = unlimitedSpacePortsToggleOnLbl.color = unlimitedSpacePortsToggleOffLbl.color = (sandboxGameSettings.marketSetting == GameSettingMarket.ON) ? Color.white : disabledLabelCol;
		if (sandboxGameSettings.marketSetting == GameSettingMarket.OFF)
		{
			// Both toggles are cleared without touching unlimitedSpacePortsSetting, so turning the
			// market back ON restores the stored choice through RefreshUnlimitedSpacePorts. Any
			// handler reached here gets isOn false and stores nothing.
			unlimitedSpacePortsOnTgl.isOn = false;
			unlimitedSpacePortsOffTgl.isOn = false;
		}
		else
		{
			RefreshUnlimitedSpacePorts();
		}
	}
	#endregion

	#region Free Construction
	//---------------------------------------------------------------------------------------------------
	private void ChangeFreeConstruction(GameSettingFreeConstruction newFreeConstructionSetting)
	{
		sandboxGameSettings.freeConstructionSetting = newFreeConstructionSetting;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshFreeConstruction()
	{
		isSettingToggles = true;
		freeConstructionOnTgl.isOn = sandboxGameSettings.freeConstructionSetting == GameSettingFreeConstruction.ON;
		freeConstructionOffTgl.isOn = sandboxGameSettings.freeConstructionSetting == GameSettingFreeConstruction.OFF;
		isSettingToggles = false;
	}
	#endregion

	#region Free Land Routes
	//---------------------------------------------------------------------------------------------------
	private void ChangeFreeLandRoutes(GameSettingFreeLandRoutes newFreeLandRoutesSetting)
	{
		sandboxGameSettings.freeLandRoutesSetting = newFreeLandRoutesSetting;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshFreeLandRoutes()
	{
		isSettingToggles = true;
		freeLandRoutesOnTgl.isOn = sandboxGameSettings.freeLandRoutesSetting == GameSettingFreeLandRoutes.ON;
		freeLandRoutesOffTgl.isOn = sandboxGameSettings.freeLandRoutesSetting == GameSettingFreeLandRoutes.OFF;
		isSettingToggles = false;
	}
	#endregion

	#region Unlimited Space Ports
	//---------------------------------------------------------------------------------------------------
	private void ChangeUnlimitedSpacePorts(GameSettingUnlimitedSpacePorts newUnlimitedSpacePortsSetting)
	{
		sandboxGameSettings.unlimitedSpacePortsSetting = newUnlimitedSpacePortsSetting;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshUnlimitedSpacePorts()
	{
		// Returns while the market is OFF, so a full refresh does not re-select a space ports
		// toggle that RefreshUnlimitedSpacePortsAvailable cleared.
		if (sandboxGameSettings.marketSetting == GameSettingMarket.OFF) return;
		isSettingToggles = true;
		unlimitedSpacePortsOnTgl.isOn = sandboxGameSettings.unlimitedSpacePortsSetting == GameSettingUnlimitedSpacePorts.ON;
		unlimitedSpacePortsOffTgl.isOn = sandboxGameSettings.unlimitedSpacePortsSetting == GameSettingUnlimitedSpacePorts.OFF;
		isSettingToggles = false;
	}
	#endregion

	#region Unlimited Monuments
	/// <summary>
	/// ProcessOpen resets this setting, and the elevated rail setting, to OFF on every open before
	/// the toggles are refreshed.
	/// </summary>
	private void ChangeUnlimitedMonuments(GameSettingUnlimitedMonuments newUnlimitedMonumentsSetting)
	{
		sandboxGameSettings.unlimitedMonumentsSetting = newUnlimitedMonumentsSetting;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshUnlimitedMonuments()
	{
		isSettingToggles = true;
		unlimitedMonumentsOnTgl.isOn = sandboxGameSettings.unlimitedMonumentsSetting == GameSettingUnlimitedMonuments.ON;
		unlimitedMonumentsOffTgl.isOn = sandboxGameSettings.unlimitedMonumentsSetting == GameSettingUnlimitedMonuments.OFF;
		isSettingToggles = false;
	}
	#endregion

	#region Unrestricted Elevated Rail
	//---------------------------------------------------------------------------------------------------
	private void ChangeUnrestrictedElevatedRail(GameSettingUnrestrictedElevatedRail newUnrestrictedElevatedRailSetting)
	{
		sandboxGameSettings.unrestrictedElevatedRail = newUnrestrictedElevatedRailSetting;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshUnrestrictedElevatedRail()
	{
		isSettingToggles = true;
		unrestrictedElevatedRailOnTgl.isOn = sandboxGameSettings.unrestrictedElevatedRail == GameSettingUnrestrictedElevatedRail.ON;
		unrestrictedElevatedRailOffTgl.isOn = sandboxGameSettings.unrestrictedElevatedRail == GameSettingUnrestrictedElevatedRail.OFF;
		isSettingToggles = false;
	}
	#endregion

	#region Free Resource Creation
	//---------------------------------------------------------------------------------------------------
	private void ChangeFreeResourceCreation(GameSettingFreeResourceCreation newFreeResourceCreationSetting)
	{
		sandboxGameSettings.freeResourceCreation = newFreeResourceCreationSetting;
	}

	//---------------------------------------------------------------------------------------------------
	private void RefreshFreeResourceCreation()
	{
		isSettingToggles = true;
		freeResourceCreationOnTgl.isOn = sandboxGameSettings.freeResourceCreation == GameSettingFreeResourceCreation.ON;
		freeResourceCreationOffTgl.isOn = sandboxGameSettings.freeResourceCreation == GameSettingFreeResourceCreation.OFF;
		isSettingToggles = false;
	}
	#endregion

	#region Event handling
	//---------------------------------------------------------------------------------------------------
	public void ClickClose()
	{
		// Close behaves like back: it opens the window for the current mode.
		DoBack();
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickAIOff(bool isOn)
	{
		// Every Click handler has this shape. It ignores events while a Refresh is writing
		// toggles, and acts only when its toggle turns on, because turning a toggle off also fires
		// the event, with isOn false.
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeAI(GameSettingAI.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickAICasual(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeAI(GameSettingAI.CASUAL);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickAINormal(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeAI(GameSettingAI.NORMAL);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickAIHard(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeAI(GameSettingAI.HARD);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickTechResearchNone(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeTechResearch(GameSettingTechResearch.NONE);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickTechResearchAll(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeTechResearch(GameSettingTechResearch.ALL);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickFogOfWarOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeFogOfWar(GameSettingFogOfWar.ON);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickFogOfWarOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeFogOfWar(GameSettingFogOfWar.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickTerritoryOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			// Turning territory on re-enables the fog of war on toggle, but leaves the fog setting
			// unchanged.
			ChangeTerritory(GameSettingTerritory.DEFAULT);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickTerritoryOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			// Turning territory off also forces fog of war OFF through the fog toggle, as traced
			// in ChangeTerritory.
			ChangeTerritory(GameSettingTerritory.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickMarketOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			// Market changes also lock or restore the unlimited space ports toggles.
			ChangeMarket(GameSettingMarket.ON);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickMarketOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			// Turning the market off clears both space ports toggles but keeps the stored space
			// ports choice for when the market returns.
			ChangeMarket(GameSettingMarket.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickFreeConstructionOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeFreeConstruction(GameSettingFreeConstruction.ON);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickFreeConstructionOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeFreeConstruction(GameSettingFreeConstruction.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickFreeLandRoutesOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeFreeLandRoutes(GameSettingFreeLandRoutes.ON);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickFreeLandRoutesOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeFreeLandRoutes(GameSettingFreeLandRoutes.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickUnlimitedSpacePortsOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeUnlimitedSpacePorts(GameSettingUnlimitedSpacePorts.ON);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickUnlimitedSpacePortsOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeUnlimitedSpacePorts(GameSettingUnlimitedSpacePorts.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickUnlimitedMonumentsOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeUnlimitedMonuments(GameSettingUnlimitedMonuments.ON);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickUnlimitedMonumentsOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeUnlimitedMonuments(GameSettingUnlimitedMonuments.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickUnrestrictedElevatedRailOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeUnrestrictedElevatedRail(GameSettingUnrestrictedElevatedRail.ON);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickUnrestrictedElevatedRailOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeUnrestrictedElevatedRail(GameSettingUnrestrictedElevatedRail.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickFreeResourceCreationOn(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeFreeResourceCreation(GameSettingFreeResourceCreation.ON);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickFreeResourceCreationOff(bool isOn)
	{
		if (isSettingToggles) return;
		if (isOn)
		{
			ChangeFreeResourceCreation(GameSettingFreeResourceCreation.OFF);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickPlay()
	{
		// Saves and starts the test game along the path for the current mode.
		PlayGame();
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickDLC1StoreLink()
	{
		// Opens the DLC window as an overlay on top of this one.
		WindowManager.instance.OpenWindowOverlay<DLC1Window>();
	}
	#endregion
}

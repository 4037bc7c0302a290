using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using MiroRix.UI;
using Newtonsoft.Json;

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

	/// <summary>
	/// A monthly challenge from the game's server: a random map with its settings and rules, named
	/// by its month (see FrontierExtensions).
	/// </summary>
	public class ServerFrontier
	{
		public enum Status
		{
			ACTIVE,
			ENDED,
		}

		public class TechSettings
		{
			public List<TechOverrideTechInfo> overrideTechs = new List<TechOverrideTechInfo>();
		}

		public class BuildingSettings
		{
			public List<BuildingOverrideBuildingInfo> overrideBuildings = new List<BuildingOverrideBuildingInfo>();
		}

		public string id;
		/// <summary>
		/// 0 when the frontier is a race won on time; else the game ends at this tick and is scored.
		/// </summary>
		public int tickLimit;
		/// <summary>
		/// The oldest build that may play the frontier.
		/// </summary>
		public int minBundle;
		public string[] modIds;
		public bool isTerritoryDisabled;
		public float monumentBoostMultiplier = 1f;
		public PlayerOverridesInfo playerSettings;
		public TechSettings techSettings;
		public BuildingSettings buildingSettings;
		public MapGenerationSettings settings = new MapGenerationSettings();
	}

	public static CoreManager instance;

	public event Action onArchiveFrontiersLoaded;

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

	/// <summary>
	/// The user scenario being test-played, to go back to in the editor.
	/// </summary>
	string testScenarioFilename;
	/// <summary>
	/// The settings of the room whose match is starting (see PlayMultiplayerGame).
	/// </summary>
	MultiplayerGameSettings roomSettings;

	List<ServerFrontier> frontiers = new List<ServerFrontier>();
	List<ServerFrontier> archivedFrontiers = new List<ServerFrontier>();

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
		ProjectRomeUser.Load();
	}

	//---------------------------------------------------------------------------------------------------
	void Start()
	{
		StartCoroutine(FetchFrontiers("frontiers", frontiers, null));
		WindowManager.instance.OpenWindow<MainMenuWindow>();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The current frontiers from the server, newest first.
	/// </summary>
	public List<ServerFrontier> GetFrontiers()
	{
		return frontiers;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The past frontiers, newest first; empty until LoadArchivedFrontiers is answered.
	/// </summary>
	public List<ServerFrontier> GetArchivedFrontiers()
	{
		return archivedFrontiers;
	}

	//---------------------------------------------------------------------------------------------------
	public void LoadArchivedFrontiers()
	{
		StartCoroutine(FetchFrontiers("frontiers/archive", archivedFrontiers, () => onArchiveFrontiersLoaded?.Invoke()));
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Asks the server on the next frame, so that the caller goes on first as with a real request;
	/// an answer replaces the list and runs onLoaded.
	/// </summary>
	IEnumerator FetchFrontiers(string path, List<ServerFrontier> list, Action onLoaded)
	{
		yield return null;
		new HTTPRequest(new Uri(ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl + path), HTTPMethods.Get, (request, response) =>
		{
			if (response != null && response.IsSuccess)
			{
				list.Clear();
				list.AddRange(JsonConvert.DeserializeObject<List<ServerFrontier>>(response.DataAsText, ScenarioGame.jsonSettings).OrderByDescending(frontier => frontier.id.ToFrontierStartDateTime()));
				onLoaded?.Invoke();
			}
		}).Send();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Each frame of a game is one tick of it.
	/// </summary>
	void Update()
	{
		if (IsInGame() && Game.instance != null)
		{
			Game.instance.ProcessTick();
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A game on a new map made from the settings: the local player and a computer player for each
	/// player spec (the hosted room's players when hosting), each with a headquarters on the first free
	/// land of its own island, which it holds (islands are shared in turn when there are fewer than
	/// players); the settings' victory conditions and time limit.
	/// </summary>
	public void PlayRandomGame(MapGenerationSettings settings, string frontierId, bool isMultiplayer, List<string> modIds)
	{
		Game game = NewGame(Game.Mode.CORE);
		game.mapGenerationSettings = settings;
		game.scenarioData.scenarioId = ScenarioID._RANDOM;
		game.settings.seed = settings.seed;
		game.activeFrontierId = frontierId ?? "";
		game.networkMode = isMultiplayer ? Game.NetworkMode.Host : Game.NetworkMode.Offline;
		if (isMultiplayer)
		{
			game.multiplayerGameSettings = roomSettings ?? new MultiplayerGameSettings { gameId = System.Guid.NewGuid().ToString("N") };
			game.victoryData.victoryConditionGroups = game.multiplayerGameSettings.victoryConditionGroups;
		}
		game.activeModIds = new List<string>(modIds ?? new List<string>());
		game.GenerateLatestCodex(false);
		if (settings.tickLimit > 0)
		{
			game.gameTickLimit = settings.tickLimit;
			game.frontierScoreMode = (int)Game.FrontierScoreMode.Score;
		}
		game.victoryData.victoryConditions.AddRange(settings.victoryConditions.Select(condition => condition.Clone() ?? condition));
		game.victoryData.victoryMeasurements.AddRange(settings.victoryMeasurements);
		settings.GenerateTerrain().CreateFloor(game);
		CreatePlayers(game, roomSettings != null ? roomSettings.GetPlayerSlotCount() : settings.playerSpecs.Count + 1);
		foreach (Player player in game.playerManager.players)
		{
			LandMass landMass = game.floorData.landMasses[player.gameId % game.floorData.landMasses.Count];
			PlaceHeadquarters(game, player, landMass.coords.Select(coord => game.floorData.GetFloorTile(coord).layers[0]).First(layer => layer.occupier == null));
		}
		BeginGame(Mode.GAME);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A game of the scenario at the difficulty, on its own map, with its players (those of its teams
	/// when it has teams; each with a headquarters at its start, holding its island), its victory
	/// conditions for that difficulty (else the normal ones) and its medal times; a challenge
	/// scenario plays as the challenge, and a tutorial one starts its first segment. A Workshop map
	/// plays with its installed children as the game's mods, by their codex. A user scenario given
	/// sandbox rules plays by them, in force before the game's panels open: a test when started from
	/// the editor, else a sandbox game.
	/// </summary>
	public void PlayScenario(ScenarioGame scenarioGame, ScenarioDifficulty difficulty, bool isMultiplayer, string rootDirectory, ulong publishedFileId, SandboxGameSettings testSettings = null)
	{
		Game game = NewGame(Game.Mode.CORE);
		game.networkMode = isMultiplayer ? Game.NetworkMode.Host : Game.NetworkMode.Offline;
		if (isMultiplayer)
		{
			game.multiplayerGameSettings = roomSettings ?? new MultiplayerGameSettings { gameId = System.Guid.NewGuid().ToString("N"), scenarioName = scenarioGame.title };
			game.victoryData.victoryConditionGroups = game.multiplayerGameSettings.victoryConditionGroups;
			game.activeModIds = new List<string>(game.multiplayerGameSettings.modIds);
			game.GenerateLatestCodex(false);
		}
		game.currentGameplayScenarioGame = scenarioGame;
		game.scenarioData = scenarioGame.scenarioData;
		game.scenarioData.difficulty = difficulty;
		game.publishedFileId = publishedFileId;
		if (ResourceSingleton<WorkshopManager>.Instance.TryGetChildren(publishedFileId, out List<ulong> childrenFileIds))
		{
			game.activeModIds = childrenFileIds.Select(id => ModEntry.GetScenarioDataUniqueId(id.ToString(), ModEntry.Type.Workshop)).Where(id => ResourceSingleton<ModManager>.Instance.GetMod(id) != null).ToList();
			game.GenerateLatestCodex(false);
		}
		game.victoryData.victoryConditions.AddRange(scenarioGame.scenarioData.GetPlayedVictoryConditions(difficulty));
		game.victoryData.victoryMedalTimeBoundariesDict = scenarioGame.scenarioData.victoryMedalTimeBoundariesDict;
		game.isChallengeEnabled = scenarioGame.type == ScenarioGame.Type.Challenge;
		scenarioGame.terrainData.CreateFloor(game);
		List<ScenarioPlayer> scenarioPlayers = game.scenarioData.teams.Count > 0 ? game.scenarioData.teams.SelectMany(team => team.players).ToList() : game.scenarioData.players;
		CreatePlayers(game, System.Math.Max(1, scenarioPlayers.Count));
		for (int i = 0; i < scenarioPlayers.Count; i++)
		{
			PlaceHeadquarters(game, game.playerManager.players[i], game.floorData.GetFloorTile(scenarioPlayers[i].startCoord).layers[0]);
		}
		if (testSettings != null)
		{
			game.isScenarioTest = IsInScenarioEditor();
			testSettings.Apply(game);
		}
		BeginGame(Mode.GAME);
		if (scenarioGame.scenarioData.tutorialSegments.Count > 0)
		{
			game.tutorialManager2 = new TutorialManager2(scenarioGame.scenarioData.tutorialSegments);
			game.tutorialManager2.Advance();
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The hosted room's match: its map (random, core or the host's own), a player per slot and the
	/// host's victory-condition groups.
	/// </summary>
	public void PlayMultiplayerGame(MultiplayerGameSettings settings)
	{
		roomSettings = settings;
		ScenarioManager scenarios = ResourceSingleton<ScenarioManager>.Instance;
		if (settings.scenarioGameType == ScenarioGame.Type.Random)
		{
			PlayRandomGame(settings.mapGenerationSettings, null, true, settings.modIds);
		}
		else
		{
			PlayScenario(settings.scenarioGameType == ScenarioGame.Type.User ? scenarios.GetUserScenario(settings.scenarioFilename)
				: settings.scenarioGameType == ScenarioGame.Type.Workshop ? scenarios.LoadScenarioGame(ScenarioGame.Type.Workshop, settings.scenarioFilename, ResourceSingleton<WorkshopManager>.Instance.GetWorkshopFolder(new Steamworks.PublishedFileId_t(settings.scenarioPublishedFileId)))
				: scenarios.GetCoreScenario(settings.scenarioId), ScenarioDifficulty.NORMAL, true, null, settings.scenarioPublishedFileId);
		}
		roomSettings = null;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Loads the saved game and begins it as a new game begins, its tutorial at the segment it was
	/// saved at; a save with a mod not on this machine stops before, with its mods queued, at the main
	/// menu.
	/// </summary>
	public void LoadGame(string filename)
	{
		SaveGame saveGame = ResourceSingleton<SaveGameManager>.Instance.LoadSaveGame(filename);
		EndGame();
		mode = Mode.MAIN_MENU;
		Game game = new Game();
		StartCoroutine(LoadGameCo(game, game.LoadSaveGameCo(saveGame, false)));
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Replays the save: the game from its snapshot of the last save (else of the last load), with
	/// the commands recorded since, begun as a loaded game begins. A save with no such snapshot (a
	/// game's first save) has nothing to replay from, and the game goes on.
	/// </summary>
	public void ReplayGame(string filename, bool isLastSave)
	{
		SaveGame saveGame = ResourceSingleton<SaveGameManager>.Instance.LoadSaveGame(filename);
		if ((isLastSave ? saveGame.previousGameData.lastSaveGameData : saveGame.previousGameData.lastLoadGameData).Length == 0)
		{
			return;
		}
		EndGame();
		mode = Mode.MAIN_MENU;
		Game game = new Game();
		StartCoroutine(LoadGameCo(game, game.LoadSaveGameAndReplayCo(saveGame, isLastSave)));
	}

	//---------------------------------------------------------------------------------------------------
	IEnumerator LoadGameCo(Game game, IEnumerator load)
	{
		yield return load;
		if (game.floorData != null)
		{
			BeginGame(Mode.GAME);
			if (game.tutorialManager2 != null)
			{
				// Stepped again from the start, each segment's texts hidden as it ends, so the hints of
				// every segment passed are listed.
				int segmentIndex = game.tutorialManager2.currentSegmentIndex;
				game.tutorialManager2.currentSegmentIndex = -1;
				while (game.tutorialManager2.currentSegmentIndex < segmentIndex)
				{
					GameUI.instance.tutorialDialogueOverlayPanelUI.Close();
					game.tutorialManager2.Advance();
				}
			}
		}
		else
		{
			WindowManager.instance.OpenWindow<MainMenuWindow>();
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Plays a user scenario by the sandbox rules: from the editor a test, which
	/// ReturnFromTestScenario leaves for editing it again; from the main menu a sandbox game.
	/// </summary>
	public void PlayTestSandbox(string filename, ScenarioGame.Type type, ScenarioDifficulty difficulty, SandboxGameSettings settings)
	{
		testScenarioFilename = filename;
		ScenarioGame scenarioGame = ResourceSingleton<ScenarioManager>.Instance.GetUserScenario(filename);
		scenarioGame.type = type;
		PlayScenario(scenarioGame, difficulty, false, null, 0, settings);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Ends the test game and opens the tested scenario in the editor again.
	/// </summary>
	public void ReturnFromTestScenario()
	{
		EditUserScenario(testScenarioFilename);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Opens the user's map of that file name in the map editor, with its players' start markers.
	/// </summary>
	public void EditUserScenario(string filename)
	{
		ScenarioGame scenarioGame = ResourceSingleton<ScenarioManager>.Instance.GetUserScenario(filename);
		Game game = NewGame(Game.Mode.EDITOR);
		game.editorCurrentScenarioGame = scenarioGame;
		game.scenarioData = scenarioGame.scenarioData;
		scenarioGame.terrainData.CreateFloor(game);
		scenarioGame.scenarioData.CreateStartMarkers(game.floorData);
		CreatePlayers(game, 1);
		BeginGame(Mode.SCENARIO_EDITOR);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Ends the running game and goes back to the main menu.
	/// </summary>
	public void LeaveGame()
	{
		EndGame();
		mode = Mode.MAIN_MENU;
		WindowManager.instance.OpenWindow<MainMenuWindow>();
	}

	//---------------------------------------------------------------------------------------------------
	void EndGame()
	{
		if (Game.instance == null)
		{
			return;
		}
		GameUI.instance.UnInitGame();
		if (IsInScenarioEditor())
		{
			MapEditorUI.instance.UnInitGame();
			MapEditorUI.instance.gameObject.SetActive(false);
		}
		Game.instance.UnInit();
	}

	//---------------------------------------------------------------------------------------------------
	Game NewGame(Game.Mode gameMode)
	{
		EndGame();
		var game = new Game();
		game.OnCreation(gameMode, new GameSettings());
		game.creationBundleVersion = game.currentBundleVersion = ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion;
		game.gameTick = 0;
		game.scenarioData = new ScenarioData();
		game.victoryData = new VictoryData();
		game.marketData = new MarketData();
		game.GenerateLatestCodex(false);
		return game;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The local player first, then computer players, in the teams of the scenario in turn (of the
	/// hosted room, on a random map); Player.noone owns what nobody does.
	/// </summary>
	void CreatePlayers(Game game, int count)
	{
		for (int i = 0; i < count; i++)
		{
			var player = new Player();
			player.OnCreation((byte)i, i == 0 ? ProjectRomeUser.me.name : "Computer " + i);
			game.playerManager.players.Add(player);
			if (i == 0)
			{
				Player.me = player;
			}
			else
			{
				player.CreateAI(null);
			}
		}
		int teamStart = 0;
		foreach (int teamSize in game.mapGenerationSettings != null && roomSettings != null ? roomSettings.teamSpecs.Select(team => team.playerSpecs.Count) : game.scenarioData.teams.Select(team => team.players.Count))
		{
			var team = new Team { players = game.playerManager.players.Skip(teamStart).Take(teamSize).ToList() };
			team.players.ForEach(player => player.team = team);
			game.playerManager.teams.Add(team);
			teamStart += teamSize;
		}
		Player.noone = new Player();
		Player.noone.OnCreation(Player.NO_ONE, "");
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The player's headquarters on the layer, holding the island it stands on.
	/// </summary>
	static void PlaceHeadquarters(Game game, Player player, FloorTileLayer layer)
	{
		var headquarters = new Headquarters();
		game.AddEntityOnLayer(headquarters, layer);
		player.headquarters = headquarters;
		player.buildings.Add(headquarters);
		player.ClaimHomeLand();
	}

	//---------------------------------------------------------------------------------------------------
	void BeginGame(Mode newMode)
	{
		mode = newMode;
		if (WindowManager.instance.currentWindow != null)
		{
			WindowManager.instance.CloseWindow(WindowManager.instance.currentWindow);
		}
		if (IsInGame())
		{
			Game.instance.OnStart();
			InputManager.instance.SwitchInputMode(InputManager.InputMode.SELECT);
		}
		GameUI.instance.InitGame();
		if (IsInScenarioEditor())
		{
			MapEditorUI.instance.gameObject.SetActive(true);
			InputManager.instance.SwitchInputMode(InputManager.InputMode.GOD_SELECT);
			MapEditorUI.instance.InitGame();
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void OpenWiki()
	{
		UnityEngine.Application.OpenURL(ResourceSingleton<ProjectRomeSettings>.Instance.wikiUrl);
	}

	//---------------------------------------------------------------------------------------------------
	public void OpenDiscord()
	{
		UnityEngine.Application.OpenURL(ResourceSingleton<ProjectRomeSettings>.Instance.discordUrl);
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

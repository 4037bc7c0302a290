/*
 * Keeps the running game's state and its load paths: a static instance, settings and modes,
 * per-kind entity collections, timestamp-keyed schedules, and the byte snapshots used for replay.
 * The constructor publishes the instance, OnCreation stores the mode and settings, and a load
 * coroutine then fills the state from a save buffer. LoadSaveGameCo reads the current save, checks
 * mods, deserialises, runs post-load passes and version migrations, and records a
 * LoadGameUserCommand when the build version differs. The replay loaders deserialise a snapshot
 * and queue user commands by timestamp into allUserCommandsTimestampDict. UnInit clears the static
 * pathfinders, listeners, players and timestamp dictionaries, and nulls Game.instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public partial class Game
{
	/// <summary>
	/// Publishes this object as Game.instance as soon as it is built, so the most recently
	/// constructed Game is the one static code reaches, and defaults designMode to the first enum
	/// member.
	/// </summary>
	public Game()
	{
		Game.instance = this;
		this.designMode = Game.DesignMode.SPENDABLE_ENERGY_AND_AGE_UNLOCKING;
	}

	/// <summary>
	/// Runs only when the garbage collector finalises the object, so the log line shows whether
	/// references were released after UnInit.
	/// </summary>
	~Game()
	{
		Debug.Log("#FINALISE# Game");
	}

	/// <summary>
	/// Tears down the state that outlives this object: static pathfinder caches, event listeners
	/// and the static players, then the timestamp dictionaries, so nothing scheduled for the old
	/// game runs in the next one.
	/// </summary>
	public void UnInit()
	{
		Debug.Log("________________debugCoordsHash.Count:" + Game.debugCoordsHash.Count.ToString());
		Debug.Log("________________debugUnInitCount:" + Game.debugUnInitCount.ToString());
		RoutePathfinder.Clear();
		FloorTileLayerPathfinder.Clear();
		TrackPathfinder.Clear();
		GameEventAggregator.ClearAllListeners();
		// Drops the tile array before floorData itself, so the tiles are released even if some
		// other reference still holds the FloorData object.
		if (this.floorData != null)
		{
			this.floorData.tiles = null;
		}
		this.floorData = null;
		// Each static player is UnInit before its field is nulled; the null checks mean a second
		// call to UnInit skips players already torn down.
		if (Player.me != null)
		{
			Player.me.UnInit();
			Player.me = null;
		}
		if (Player.noone != null)
		{
			Player.noone.UnInit();
			Player.noone = null;
		}
		Player.mapEditor = null;
		// From here Game.instance is null until another Game is constructed, so code reading it
		// after UnInit must allow for null.
		Game.instance = null;
		this.processedUserCommands.Clear();
		this.entityActionTimestampDict.Clear();
		this.playerActionTimestampDict.Clear();
		this.unitDemandTimestamps.Clear();
		this.itemDemandTimestampDict.Clear();
		this.itemCategoryDemandTimestamps.Clear();
		this.buildingActiveNeedsTimestamps.Clear();
		this.allUserCommandsTimestampDict.Clear();
		this.mpFutureUserCommandTimestampDict.Clear();
	}

	/// <summary>
	/// Only stores the values; settings has a private setter, and this is where it is assigned.
	/// </summary>
	public void OnCreation(Game.Mode mode, GameSettings settings)
	{
		this.mode = mode;
		this.settings = settings;
	}

	/// <summary>
	/// Coroutine that reads the game from SaveGameManager.tempGameBuffer, not from saveGame, so
	/// that buffer must already hold lastTempGameBufferLength bytes of this save. It ends early
	/// without deserialising when mod verification fails.
	/// </summary>
	public IEnumerator LoadSaveGameCo(SaveGame saveGame, bool isNewSandbox, MultiplayerGameSettings overrideMultiplayerGameSettings = null)
	{
		UnityEngine.Debug.LogFormat("LoadSaveGame - saveGame.filename: {0}, saveGame.bundleVersion: {1}, saveGame.activeModInstances: {2}, isNewSandbox: {3}", saveGame.filename, saveGame.bundleVersion, saveGame.activeModInstances.PrintList(), isNewSandbox);
		this.lastLoadFileName = saveGame.filename;
		// In non-Release builds the same loaded bytes are copied into both lastLoadGameData and
		// lastSaveGameData, resizing each to the buffer's used length first.
		if (ResourceSingleton<ProjectRomeSettings>.Instance.buildType != ProjectRomeSettings.BuildType.Release)
		{
			Array.Resize<byte>(ref this.lastLoadGameData, ResourceSingleton<SaveGameManager>.Instance.lastTempGameBufferLength);
			Buffer.BlockCopy(ResourceSingleton<SaveGameManager>.Instance.tempGameBuffer, 0, this.lastLoadGameData, 0, ResourceSingleton<SaveGameManager>.Instance.lastTempGameBufferLength);
			Array.Resize<byte>(ref this.lastSaveGameData, ResourceSingleton<SaveGameManager>.Instance.lastTempGameBufferLength);
			Buffer.BlockCopy(ResourceSingleton<SaveGameManager>.Instance.tempGameBuffer, 0, this.lastSaveGameData, 0, ResourceSingleton<SaveGameManager>.Instance.lastTempGameBufferLength);
		}
		this.startMode = Game.StartMode.LOAD;
		this.scenarioData = saveGame.scenarioData;
		// The save's version is set on CoreManager, SaveGameManager and currentBundleVersion
		// before Deserialise, so each reader sees the version the data was written with.
		CoreManager.instance.currentDeserialiseBundleVersion = SaveGameManager.currentDeserialiseBundleVersion = (this.currentBundleVersion = saveGame.bundleVersion);
		// A non-null VerifyMods result queues the save's mod list on CoreManager and stops the
		// load. The bypass flag is reset once used, so each bypassed load needs it set again.
		if (!CoreManager.instance.injectIsBypassingModVerification && this.VerifyMods(saveGame.activeModInstances) != null)
		{
			CoreManager.instance.queuedChangedModInstances = new List<ModInstance>(saveGame.activeModInstances);
			yield break;
		}
		CoreManager.instance.injectIsBypassingModVerification = false;
		// Deserialises from offset 0. Override multiplayer settings are applied afterwards, so
		// they replace the values just read.
		this.Deserialise(ResourceSingleton<SaveGameManager>.Instance.tempGameBuffer, 0);
		if (overrideMultiplayerGameSettings != null)
		{
			this.multiplayerGameSettings = overrideMultiplayerGameSettings;
		}
		Debug.Log("---activeMods:" + this.activeModIds.PrintList());
		// The codex is built after Deserialise, once activeModIds from the save are in place.
		this.GenerateLatestCodex(true);
		Debug.Log("---sandboxGameSettings:" + this.sandboxGameSettings);
		Debug.Log("---isMarketEnabled:" + this.isMarketEnabled.ToString());
		Debug.Log("-----Game.instance.scenarioData.difficulty:" + this.scenarioData.difficulty.ToString());
		// Non-military scenarios are always forced to NORMAL difficulty, whatever the save held.
		if (!this.scenarioData.IsMilitary())
		{
			this.scenarioData.difficulty = ScenarioDifficulty.NORMAL;
		}
		UnityEngine.Debug.LogFormat("---- mapGenerationSettings: {0}", this.mapGenerationSettings);
		UnityEngine.Debug.LogFormat("---- isFogOfWar: {0}", this.isFogOfWar);
		// The fog flag read from the save is handed to environmentVariables; it takes effect when
		// Apply runs at the end of the load.
		this.environmentVariables.SetFogOfWar(this.isFogOfWar);
		this.OnPostDeserialise();
		this.PostCreateTerrain();
		// Each player verifies its floor tile layers. Any mismatch sets hasRegisteredMismatch,
		// which nothing here resets.
		foreach (Player p in this.playerManager.players)
		{
			p.RunDebugFloorTileLayerLoadVerification();
			if (p.mismatches.Count > 0)
			{
				this.hasRegisteredMismatch = true;
			}
		}
		// When the active frontier id equals this fixed id, Player.me gets verification 7 if the
		// codex validates and 6 otherwise, so Player.me must exist after deserialising.
		if (this.activeFrontierId.Equals("frontier_202302"))
		{
			Player.me.SetVerification(this.codex.Validate() ? 7 : 6);
		}
		if (this.publishedFileId > 0ul)
		{
			ResourceSingleton<WorkshopManager>.Instance.QueryItem(this.publishedFileId);
		}
		// Migration for saves created in versions 1435 to 1437 on scenario L or K whose market is
		// empty: one MarketItemData per codex market entry. For example, creationBundleVersion
		// 1436 on scenario K with zero market items is filled; 1438 is skipped. Add would throw on
		// a repeated key, but itemDict is empty when the loop starts.
		if (this.creationBundleVersion >= 1435 && this.creationBundleVersion <= 1437 && this.scenarioData != null && (this.scenarioData.scenarioId == ScenarioID.SCENARIO_L || this.scenarioData.scenarioId == ScenarioID.SCENARIO_K) && this.marketData.itemDict.Count == 0)
		{
			foreach (KeyValuePair<ItemID, MarketItemInfo> entry in Game.instance.codex.marketInfo.itemInfoDict)
			{
				MarketItemData marketItemData;
				marketItemData = new MarketItemData();
				marketItemData.OnCreation(entry.Key, entry.Value);
				this.marketData.itemDict.Add(marketItemData.itemTypeId, marketItemData);
			}
		}
		// Compares against the save's own version, because currentBundleVersion is only raised to
		// the build's version further down. A save at 1450 rebuilds water content groups and each
		// player's visible water contents; one at 1451 does not.
		if (this.currentBundleVersion < 1451)
		{
			this.OnProcessWaterContentGroups();
			foreach (Player player in this.playerManager.players)
			{
				player.ProcessExistingVisibleWaterContents();
			}
		}
		// The tick is captured right after loading, before any version command is recorded.
		int loadedTick;
		loadedTick = this.gameTick;
		int latestBundleVersion;
		latestBundleVersion = ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion;
		Debug.Log("#LOAD SAVE# + " + DateTime.Now.ToString(CultureInfo.InvariantCulture) + " - creationBundleVersion:" + this.creationBundleVersion.ToString() + ", currentBundleVersion:" + this.currentBundleVersion.ToString() + ", latestBundleVersion:" + latestBundleVersion.ToString());
		// When the running build differs from the save, the version moves to the build's, and a
		// LoadGameUserCommand is recorded with that version, the codex and the loaded tick. For
		// example, a save at 1450 loaded by build 1460 ends with currentBundleVersion 1460 and one
		// such command.
		if (latestBundleVersion != this.currentBundleVersion)
		{
			this.currentBundleVersion = latestBundleVersion;
			this.RecordUserCommand(new LoadGameUserCommand(this.currentBundleVersion, this.codex, loadedTick), null);
		}
		// Runs last, after the fog flag and all post-deserialise passes, so every environment
		// setting is applied together.
		this.environmentVariables.Apply();
		if (this.publishedFileId > 0ul)
		{
			ResourceSingleton<WorkshopManager>.Instance.QueryItem(this.publishedFileId);
		}
		yield break;
	}

	/// <summary>
	/// Waits for the full LoadSaveGameCo to finish, then switches to REPLAY and buckets the given
	/// commands by timestamp. A null list queues nothing.
	/// </summary>
	public IEnumerator LoadSaveGameAndReplayCo2(SaveGame saveGame, List<UserCommand> userCommands)
	{
		yield return CoreManager.instance.StartCoroutine(this.LoadSaveGameCo(saveGame, false, null));
		this.playbackMode = Game.PlaybackMode.REPLAY;
		if (userCommands != null)
		{
			int index;
			index = 0;
			int count;
			count = userCommands.Count;
			// Commands with the same timestamp share one list, in input order, after any already
			// queued for that timestamp. Commands a, b at 10 and c at 12 give {10: [a, b], 12:
			// [c]}.
			while (index < count)
			{
				UserCommand userCommand;
				userCommand = userCommands[index];
				userCommand.isReplay = true;
				List<UserCommand> timestampUserCommands;
				if (this.allUserCommandsTimestampDict.TryGetValue(userCommand.timestamp, out timestampUserCommands))
				{
					timestampUserCommands.Add(userCommand);
				}
				else
				{
					this.allUserCommandsTimestampDict.Add(userCommand.timestamp, new List<UserCommand>
					{
						userCommand
					});
				}
				index++;
			}
		}
		yield break;
	}

	/// <summary>
	/// Unlike LoadSaveGameCo, this copies from tempSaveGameBuffer with no build-type check, skips
	/// mod verification and builds the codex before deserialising. It loads an earlier snapshot
	/// from saveGame.previousGameData: lastSaveGameData when isLastSave is true, lastLoadGameData
	/// otherwise.
	/// </summary>
	public IEnumerator LoadSaveGameAndReplayCo(SaveGame saveGame, bool isLastSave)
	{
		Debug.Log("LoadSaveGameAndReplayCo - isLastSave:" + isLastSave.ToString());
		this.startMode = Game.StartMode.LOAD;
		this.playbackMode = Game.PlaybackMode.REPLAY;
		this.scenarioData = saveGame.scenarioData;
		Array.Resize<byte>(ref this.lastLoadGameData, ResourceSingleton<SaveGameManager>.Instance.lastTempGameBufferLength);
		Array.Resize<byte>(ref this.lastSaveGameData, ResourceSingleton<SaveGameManager>.Instance.lastTempGameBufferLength);
		Buffer.BlockCopy(ResourceSingleton<SaveGameManager>.Instance.tempSaveGameBuffer, 0, this.lastLoadGameData, 0, ResourceSingleton<SaveGameManager>.Instance.lastTempGameBufferLength);
		Buffer.BlockCopy(ResourceSingleton<SaveGameManager>.Instance.tempSaveGameBuffer, 0, this.lastSaveGameData, 0, ResourceSingleton<SaveGameManager>.Instance.lastTempGameBufferLength);
		this.GenerateLatestCodex(true);
		Debug.Log("-----saveGame.previousGameData.lastSaveGameData:" + saveGame.previousGameData.lastSaveGameData.Length.ToString());
		Debug.Log("-----saveGame.previousGameData.lastLoadGameData:" + saveGame.previousGameData.lastLoadGameData.Length.ToString());
		// The snapshot is read at the save's version, as LoadSaveGameCo reads the game.
		this.currentBundleVersion = saveGame.bundleVersion;
		this.Deserialise((!isLastSave) ? saveGame.previousGameData.lastLoadGameData : saveGame.previousGameData.lastSaveGameData, 0);
		this.environmentVariables.SetFogOfWar(this.isFogOfWar);
		this.OnPostDeserialise();
		this.PostCreateTerrain();
		int loadedTick;
		loadedTick = this.gameTick;
		int latestBundleVersion;
		latestBundleVersion = ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion;
		if (latestBundleVersion != this.currentBundleVersion)
		{
			this.currentBundleVersion = latestBundleVersion;
			this.RecordUserCommand(new LoadGameUserCommand(this.currentBundleVersion, this.codex, loadedTick), null);
		}
		int index;
		index = 0;
		List<UserCommand> replayUserCommands;
		// Chooses the command list that matches the snapshot chosen above, so the queued commands
		// continue from that state. The chosen list must not be null, since its Count is read.
		replayUserCommands = ((!isLastSave) ? saveGame.previousGameData.lastLoadReplayUserCommands : saveGame.previousGameData.lastSaveReplayUserCommands);
		Debug.Log("LoadSaveGameAndReplayCo - isLastSave:" + isLastSave.ToString());
		int count;
		count = replayUserCommands.Count;
		while (index < count)
		{
			UserCommand userCommand;
			userCommand = replayUserCommands[index];
			userCommand.isReplay = true;
			List<UserCommand> timestampUserCommands;
			if (this.allUserCommandsTimestampDict.TryGetValue(userCommand.timestamp, out timestampUserCommands))
			{
				timestampUserCommands.Add(userCommand);
			}
			else
			{
				this.allUserCommandsTimestampDict.Add(userCommand.timestamp, new List<UserCommand>
				{
					userCommand
				});
			}
			index++;
		}
		// Starts the replay with an empty processed list; only the timestamp queue filled above
		// remains pending.
		this.processedUserCommands.Clear();
		this.environmentVariables.Apply();
		yield break;
	}

	/// <summary>
	/// Set by the constructor and cleared by UnInit.
	/// </summary>
	public static Game instance { get; private set; }

	public event Action<Game.PlaybackMode> onPlaybackModeChanged;

	public GameSettings settings { get; private set; }

	public Game.PlaybackMode playbackMode { get; private set; }

	public FloorData floorData;

	public Game.Mode mode;

	public Game.StartMode startMode;

	public Game.DesignMode designMode;

	public Game.NetworkMode networkMode;

	public bool isSandbox;

	public SandboxGameSettings sandboxGameSettings;

	public MapGenerationSettings mapGenerationSettings;

	public MultiplayerGameSettings multiplayerGameSettings;

	public int currentEntityUId;

	public int currentUserCommandUId;

	/// <summary>
	/// Starts at -1. The load coroutines read it after Deserialise and pass it as the tick of
	/// LoadGameUserCommand.
	/// </summary>
	public int gameTick = -1;

	public int gameTickLimit = int.MaxValue;

	private FloorTileLayer pathfindEndTileLayer;

	private List<FloorTileLayer> waypointedPathDrawingFloorTileLayers = new List<FloorTileLayer>();

	public LandRoute tempDrawingLandRoute = new LandRoute
	{
		typeId = LandRouteID._None
	};

	private Codex creationCodex;

	public Codex codex;

	public const int MAX_FLORA_COUNT = 10000;

	public const int MAX_PLAYER_COUNT = 4;

	public const int MAX_TEAM_COUNT = 4;

	public PlayerManager playerManager = new PlayerManager();

	/// <summary>
	/// Lookup of entities by integer key; the lists below each hold one entity kind.
	/// </summary>
	private Dictionary<int, Entity> entityDict = new Dictionary<int, Entity>();

	private List<Animal> animals = new List<Animal>();

	private List<Boat> boats = new List<Boat>();

	private List<Bridge> bridges = new List<Bridge>();

	private List<Building> unownedBuildings = new List<Building>();

	private List<Structure> unownedStructures = new List<Structure>();

	private List<Building> allLoadedBuildings = new List<Building>();

	private List<Cliff> cliffs = new List<Cliff>();

	private List<WaterContent> waterContents = new List<WaterContent>();

	public List<WaterContentGroup> waterContentGroups = new List<WaterContentGroup>();

	public Dictionary<int, WaterContentGroup> waterContentGroupDict = new Dictionary<int, WaterContentGroup>();

	private List<Flag> flags = new List<Flag>();

	private List<Flora> floras = new List<Flora>();

	private Dictionary<FloraID, List<Flora>> floraDict = new Dictionary<FloraID, List<Flora>>(FloraIDComparer.instance);

	private List<Ice> ices = new List<Ice>();

	public List<MountainNaturalResourceMine> mountainNaturalResourceMines = new List<MountainNaturalResourceMine>();

	private List<Item> allLoadedItems = new List<Item>();

	private List<Projectile> projectiles = new List<Projectile>();

	private List<NaturalResource> naturalResources = new List<NaturalResource>();

	public List<NaturalResourceGroup> naturalResourceGroups = new List<NaturalResourceGroup>();

	public Dictionary<int, NaturalResourceGroup> naturalResourceGroupDict = new Dictionary<int, NaturalResourceGroup>();

	private List<LandRoute> landRoutes = new List<LandRoute>();

	private List<RoadBridge> roadBridges = new List<RoadBridge>();

	private List<RoadBridgeSegment> roadBridgeSegments = new List<RoadBridgeSegment>();

	private List<Structure> structures = new List<Structure>();

	private List<Track> tracks = new List<Track>();

	public List<Train> trains = new List<Train>();

	private List<TrainEngine> trainEngines = new List<TrainEngine>();

	private List<TrainHopper> trainHoppers = new List<TrainHopper>();

	private List<Tunnel> tunnels = new List<Tunnel>();

	private List<TunnelSegment> tunnelSegments = new List<TunnelSegment>();

	public List<Unit> allLoadedUnits = new List<Unit>();

	private List<Utility> utilities = new List<Utility>();

	public LinkedList<Entity> dirtyEntities = new LinkedList<Entity>();

	public int[] ppDirtyEntitiesUIds = new int[0];

	private List<Track> trackTiles = new List<Track>();

	private List<UnitDemand> allLoadedUnitDemands = new List<UnitDemand>();

	/// <summary>
	/// The timestamp dictionaries below map an integer timestamp to the entries scheduled for it;
	/// UnInit clears each of them.
	/// </summary>
	public Dictionary<int, List<EntityActionTimestamp>> entityActionTimestampDict = new Dictionary<int, List<EntityActionTimestamp>>();

	private Dictionary<int, List<PlayerActionTimestamp>> playerActionTimestampDict = new Dictionary<int, List<PlayerActionTimestamp>>();

	public Dictionary<int, List<UnitDemand>> unitDemandTimestamps = new Dictionary<int, List<UnitDemand>>();

	private Dictionary<int, List<ItemDemand>> itemDemandTimestampDict = new Dictionary<int, List<ItemDemand>>();

	private Dictionary<int, List<ItemCategoryDemand>> itemCategoryDemandTimestamps = new Dictionary<int, List<ItemCategoryDemand>>();

	public Dictionary<int, List<BuildingActiveNeedTimestamp>> buildingActiveNeedsTimestamps = new Dictionary<int, List<BuildingActiveNeedTimestamp>>();

	/// <summary>
	/// Replay loaders add commands here, grouped by their timestamp.
	/// </summary>
	private Dictionary<int, List<UserCommand>> allUserCommandsTimestampDict = new Dictionary<int, List<UserCommand>>();

	private Dictionary<int, int> mpFutureUserCommandTimestampDict = new Dictionary<int, int>();

	private int mpNextFutureUserCommandTick = int.MaxValue;

	private float mpNextFutureUserCommandStartWaitTime = float.MinValue;

	private float mpNextFutureUserCommandStartMaxWaitTime = 15f;

	private int mpMaxTick = int.MinValue;

	/// <summary>
	/// Cleared by UnInit and again after replay commands are queued.
	/// </summary>
	private List<UserCommand> processedUserCommands = new List<UserCommand>();

	public List<UserCommand> sinceLastLoadProcessedUserCommands = new List<UserCommand>();

	public List<UserCommand> sinceLastAutoSaveProcessedUserCommands = new List<UserCommand>();

	public List<UserCommand> sinceOldestAutoSaveProcessedUserCommands = new List<UserCommand>();

	private bool doesNeedToClearAutosaveCommands;

	private Dictionary<int, int> autosaveIdTickDict = new Dictionary<int, int>();

	private int clearOldestAutoSaveCommandTick = -1;

	private bool isReplayFollow;

	public GameEnvironmentVariables environmentVariables = new GameEnvironmentVariables();

	public Dictionary<int, HashSet<string>> customLogs = new Dictionary<int, HashSet<string>>();

	private FrameRecord frameRecord = new FrameRecord();

	private float curDebugTime;

	public bool isTerritoryEnabled = true;

	public bool isFogOfWar = true;

	public bool isFreeConstruction;

	public bool isFreeLandRoutes;

	public bool isSpacePortsUnlimited;

	public bool isMonumentUnlimited;

	public bool isElevatedRailUnrestricted;

	public bool isFreeResourceCreation;

	public bool isMarketEnabled;

	public bool isChallengeEnabled;

	public string activeFrontierId = "";

	public bool isFrontierValid;

	public int frontierScoreMode;

	public List<string> activeModIds = new List<string>();

	public List<ModInstance> activeModInstances = new List<ModInstance>();

	public ScenarioTerrainData scenarioTerrainData;

	private byte[] scenarioTerrainDataBuffer = new byte[0];

	public ScenarioData scenarioData;

	public VictoryData victoryData;

	public MarketData marketData;

	public int currentTransportConnectionUIdCounter;

	public TutorialManager2 tutorialManager2;

	public bool hasSplitPath;

	public ScenarioGame editorCurrentScenarioGame;

	public int currentBundleVersion;

	public int creationBundleVersion;

	public int scenarioBundleVersion;

	private bool wasInitiatedAsAI;

	public SaveGame currentSaveGame;

	public ScenarioGame currentGameplayScenarioGame;

	public bool isScenarioTest;

	public ulong publishedFileId;

	public int minFixedRoadLength;

	public int maxFixedRoadLength;

	public bool hasShownChallengeCompleteScreen;

	public string lastLoadFileName;

	/// <summary>
	/// Both snapshots start empty; the load coroutines resize them to lastTempGameBufferLength
	/// before copying bytes in.
	/// </summary>
	public byte[] lastLoadGameData = new byte[0];

	public byte[] lastSaveGameData = new byte[0];

	public PlayerOverridesInfo playerOverridesInfo;

	public Dictionary<int, SyncCheckData> multiplayerSyncCheckDataDict = new Dictionary<int, SyncCheckData>();

	public enum Mode
	{
		EDITOR,
		CORE,
		VIEWER
	}

	public enum StartMode
	{
		NONE,
		NEW,
		LOAD
	}

	public enum PlaybackMode
	{
		/// <summary>
		/// NONE is -1, which makes LIVE 0 and REPLAY 1.
		/// </summary>
		NONE = -1,
		LIVE,
		REPLAY
	}

	public enum DesignMode
	{
		/// <summary>
		/// Numbering starts at 1, so the members are 1, 2 and 3 and no member has the value 0; the
		/// constructor selects 1.
		/// </summary>
		SPENDABLE_ENERGY_AND_AGE_UNLOCKING = 1,
		SPENDABLE_ENERGY_BUT_NO_AGE_UNLOCKING,
		NOT_SPENDABLE_ENERGY_BUT_AGE_UNLOCKING
	}

	public enum NetworkMode
	{
		Offline,
		Host,
		Client
	}

	private BuildingInfo tempBuildingInfo;

	private FloorTileLayer tempLayer;

	private List<FloorTileLayer> tempLayers = new List<FloorTileLayer>();

	/// <summary>
	/// Uses FloorIntVector2IDComparer.instance for equality, as tempErrorCoordHash does.
	/// </summary>
	private HashSet<FloorIntVector2> tempCoordHash = new HashSet<FloorIntVector2>(FloorIntVector2IDComparer.instance);

	private List<Requirement> tempRequirements = new List<Requirement>();

	private List<Requirement> tempTerrainRequirements = new List<Requirement>();

	private List<EntityActionTimestamp> processEntityActionTimestampList = new List<EntityActionTimestamp>();

	private HashSet<FloorIntVector2> tempErrorCoordHash = new HashSet<FloorIntVector2>(FloorIntVector2IDComparer.instance);

	private List<int> sculptingCorners = new List<int>();

	private Dictionary<int, int> tempOccupierUIdCountDict = new Dictionary<int, int>();

	/// <summary>
	/// Terrain_Type requirement with targetId 0.
	/// </summary>
	private Requirement defaultBuildingLandReq = new Requirement
	{
		type = Requirement.Type.Terrain_Type,
		targetId = 0
	};

	/// <summary>
	/// IsNotTerrainCategory requirement whose match set holds a single category id.
	/// </summary>
	private Requirement defaultBuildingIsNotMudReq = new Requirement
	{
		type = Requirement.Type.IsNotTerrainCategory,
		matchIdHash = new HashSet<int>
		{
			5
		}
	};

	/// <summary>
	/// Set by LoadSaveGameCo when any player's floor tile layer verification reports mismatches.
	/// </summary>
	public bool hasRegisteredMismatch;

	public Dictionary<int, List<Entity>> preparedCommandUIdPreparedEntityDict = new Dictionary<int, List<Entity>>();

	private HashSet<FloorTileLayer> checkedLayers = new HashSet<FloorTileLayer>();

	private List<DebugGameCustomLogCommand.Entry> customLogFrameEntries = new List<DebugGameCustomLogCommand.Entry>();

	private List<DebugGameCustomLogCommand.Entry> replayCustomLogFrameEntries;

	/// <summary>
	/// The readonly fields below fix the collection references; only their contents change.
	/// </summary>
	private readonly Dictionary<int, List<AutoAdjustLandRouteFloorTileLayerCorner>> autoAdjustLandRouteCornerDict = new Dictionary<int, List<AutoAdjustLandRouteFloorTileLayerCorner>>();

	private readonly HashSet<int> autoAdjustLandRouteProcessedCornerCoordHash = new HashSet<int>();

	private readonly List<int> autoAdjustLandRouteFromCorners = new List<int>();

	private readonly List<int> autoAdjustLandRouteToCorners = new List<int>();

	private readonly List<FloorTileLayerAdjustment> autoAdjustLandRouteConfirmedLayerAdjustments = new List<FloorTileLayerAdjustment>();

	private readonly List<int> autoAdjustLandRouteHeightPreferences = new List<int>();

	private List<Building> serialiseAllBuildings = new List<Building>();

	private List<Unit> serialiseAllUnits = new List<Unit>();

	private List<UnitDemand> serialiseAllUnitDemands = new List<UnitDemand>();

	private List<Item> serialiseAllItems = new List<Item>();
}

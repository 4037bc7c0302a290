/*
 * Holds one player's entire game state in a single partial class that is also ISerialisable. This
 * covers identity and colour, energy figures, the buildings, units, items and routes it owns,
 * priority settings, statistics histories, research, resource visibility, notifications, advice,
 * AI data and clipboard filters. Many collections come as twins, one keyed by ItemID and one by
 * Item.Category, and several reference fields have a private pp-prefixed companion holding integer
 * or byte ids for the same entities. IsMe compares an instance with the static me by reference,
 * and IsAI looks only at ai2.
 */
using System;
using UnityEngine;
using System.Collections.Generic;



public partial class Player : ISerialisable
{
    /// <summary>
    /// Static, so one pair of counts is shared by every Player instance rather than kept per
    /// player.
    /// </summary>
    public static int constructorCount;
    public static int destructorCount;


    /// <summary>
    /// Static slots shared by all instances; because IsMe tests against me by reference, a
    /// different Player object with identical fields never counts as me.
    /// </summary>
    public static Player me;
    public static Player mapEditor;
    public static Player noone;
    /// <summary>
    /// Reserved values at the very top of the byte range (253, 254, 255); gameId is a byte, so to
    /// stay distinct from these an ordinary player id has to be 252 or below.
    /// </summary>
    public const byte SYSTEM = 253;
    public const byte NO_ONE = 254;
    public const byte NOT_USED = 255;

    public Player.Type zzz_type;
    /// <summary>
    /// Byte-sized, so it shares the 0 to 255 range in which SYSTEM, NO_ONE and NOT_USED occupy the
    /// last three values.
    /// </summary>
    public byte gameId;
    public int uid;
    public string uid2;
    public string name;
    public PlayerColourId colourId;
    public int seed;
    public GameplayState gameplayState;
    /// <summary>
    /// The byte field ppVanquisherPlayerId beside this reference has the same type as gameId.
    /// </summary>
    public Player vanquisherPlayer;
        private byte ppVanquisherPlayerId; // doesn't need to be saved
    public bool didConcede;

    public int nextEnergyTimestamp;

    /// <summary>
    /// Several energy figures come in pairs that differ only by whether construction is counted,
    /// such as energyPotential and energyPotentialIncConstruction or energyBalance and
    /// energyBalanceIncUnderConstruction; changing how one is computed means checking its partner
    /// too.
    /// </summary>
    public float energyPotentialIncConstruction;
    public float energyPotential;
    public float energyGenerated;
    public float energyDemand;
    public float energyDemandUnderConstruction;
    public float energyBalanceIncUnderConstruction;
    public float energyBalance;
    public float zzz_spendableEnergy;
    public float zzz_maxSpendableEnergy;

    public float lastSpendableEnergyGain;
    public float lastSpendableEnergyPotentialGain;

    /// <summary>
    /// Spacing values for periodic work: the three at 60 share one period, global productivity uses
    /// 300, five times as long, and cash-money records use 1800, thirty times as long.
    /// </summary>
    private const int SPENDABLE_ENERGY_PROCESS_INTERVAL = 60;
    private const int RELIGIOUS_POINTS_PROCESS_INTERVAL = 60;
    private const int ADVICE_CHECK_PROCESS_INTERVAL = 60;
    private const int CALCULATE_GLOBAL_PRODUCTIVITY_PROCESS_INTERVAL = 300;
    public float zzz_energyCalculationMultiplier;

    private const int CASH_MONEY_RECORDS_PROCESS_INTERVAL = 1800;

    /// <summary>
    /// The hasShown flags are protected, so only Player and its subclasses can read or set them,
    /// while the shouldShow flags and hasFreeRoadPostPlacement are public and can be set from any
    /// code.
    /// </summary>
    protected bool hasShownOverlayShaftMine;
    protected bool hasShownOverlayHostileColony;
    protected bool hasShownOverlayUnderAttack;
    protected bool hasShownOverlayWatchtowerCaptured;
    protected bool hasShownOverlayWatchtowerLost;
    protected bool hasShownOverlayFirstBoatConstructed;
    protected bool hasShownOverlayFirstExpeditionLoaded;
    protected bool hasShownOverlayFirstBoatRouteCreated;
    protected bool hasShownOverlayCoalDiscovered;
    protected bool hasShownOverlayMiningResearched;
    protected bool hasShownOverlayResidenceUpgraded;
    protected bool hasShownOverlayWorkshopUpgraded;
    protected bool hasShownOverlaySurfaceMineUpgraded;
    protected bool zzz_hasShownOverlayWatchtowerUpgrade;
    public bool shouldShowOverlayWatchtowerUpgrade;
    public bool shouldShowOverlaySurfaceMineUpgrade;
    public bool shouldShowOverlayGeneralUpgrade;
    public bool shouldShowOverlayShaftMineUnlock;
    public bool hasFreeRoadPostPlacement;

    private float energyMultiplier;

    public Dictionary<BuildingID, EntityEnergyConsumptionData.ConsumptionRate> globalBuildingProductionSettings;

    /// <summary>
    /// Each priority map stores an int per key and has a private ordered list or dictionary of the
    /// same key type beside it; a change to one does not touch the other unless both are updated.
    /// </summary>
    public Dictionary<BuildingID, int> buildingConstructionPriorityDict;
    private List<BuildingID> orderedBuildingConstructionPriorities;

    private List<BuildingID> zzz_energyPriorityBuildingsTypes;
    private HashSet<BuildingID> zzz_lockedEnergyPriorityBuildingsHash;

    public Dictionary<ItemID, int> itemTransportPriorities;
    private List<ItemID> orderedItemTransportPriorities;

    /// <summary>
    /// Source-type priorities exist per ItemID and per Item.Category, and the nested dictionaries
    /// below add one more int key under each source type, again with an ordered int list alongside.
    /// </summary>
    public Dictionary<ItemID, Dictionary<ItemDemandBase.SourceType, int>> itemConsumptionSourceTypePrioritiesDict;
    public Dictionary<Item.Category, Dictionary<ItemDemandBase.SourceType, int>> itemCategoryConsumptionSourceTypePrioritiesDict;
    private Dictionary<ItemID, List<ItemDemandBase.SourceType>> orderedItemConsumptionSourceTypePrioritiesDict;
    private Dictionary<Item.Category, List<ItemDemandBase.SourceType>> orderedItemCategoryConsumptionSourceTypePrioritiesDict;

    private Dictionary<ItemID, Dictionary<ItemDemandBase.SourceType, Dictionary<int, int>>> itemConsumptionSourceTypeBuildingTypePrioritiesDict;
    private Dictionary<ItemID, Dictionary<ItemDemandBase.SourceType, List<int>>> orderedItemConsumptionSourceTypeBuildingTypePrioritiesDict;
    private Dictionary<Item.Category, Dictionary<ItemDemandBase.SourceType, Dictionary<int, int>>> itemCategoryConsumptionSourceTypeBuildingTypePrioritiesDict;
    private Dictionary<Item.Category, Dictionary<ItemDemandBase.SourceType, List<int>>> orderedItemCategoryConsumptionSourceTypeBuildingTypePrioritiesDict;

    /// <summary>
    /// Holds live Building references per type, while ppPrioritisedBuildingUIdDict holds an int for
    /// the same BuildingID keys.
    /// </summary>
    public Dictionary<BuildingID, Building> prioritisedBuildingDict;
    private Dictionary<BuildingID, int> ppPrioritisedBuildingUIdDict;

    private Dictionary<ItemID, bool> itemHasProducedDict;
    private Dictionary<Item.Category, bool> itemCategoryHasProducedDict;

    private bool hasProducedEnergyL1AtHouseYet;

    /// <summary>
    /// A private flat list of BuildingProductionData plus two public maps grouping such data by
    /// ItemID and by Item.Category.
    /// </summary>
    private List<BuildingProductionData> buildingProductionDatas;
    public Dictionary<ItemID, List<BuildingProductionData>> itemProductionDatas;
    public Dictionary<Item.Category, List<BuildingProductionData>> itemCategoryProductionDatas;

    /// <summary>
    /// Four levels deep: item or category, then source type, then an int key, then a list of
    /// ItemConsumptionStat entries.
    /// </summary>
    public Dictionary<ItemID, Dictionary<ItemDemandBase.SourceType, Dictionary<int, List<ItemConsumptionStat>>>> itemConsumptionStatsDict;
    public Dictionary<Item.Category, Dictionary<ItemDemandBase.SourceType, Dictionary<int, List<ItemConsumptionStat>>>> itemCategoryConsumptionStatsDict;

    public int globalResidenceBalance;

    public List<LandRoute> landRoutes;
    public List<Boat> boats;
    public List<Train> trains;
    public List<Bridge> bridges;
    public List<Flag> flags;
    /// <summary>
    /// Buildings are indexed several ways at once: the flat list, per type in the construction,
    /// upgrade and main dictionaries, and per age; the count dictionaries are separate ints, so
    /// editing a list leaves every count as it was unless it is updated as well.
    /// </summary>
    public List<Building> buildings;
    public Dictionary<BuildingID, List<Building>> buildingsDict;
    public Dictionary<BuildingID, List<Building>> buildingsConstructionDict;
    public int buildingsUnderConstructionCount;
    public Dictionary<BuildingID, List<Building>> buildingsUpgradeDict;
    public Dictionary<BuildingID, int> buildingCountDict;
    public Dictionary<Age, Dictionary<BuildingID, List<Building>>> ageBuildingsDict;
    public Dictionary<Age, Dictionary<BuildingID, int>> ageBuildingCountDict;
    /// <summary>
    /// The private residenceCount int is stored apart from this list, so it does not follow the
    /// list's Count on its own.
    /// </summary>
    public List<Building> residences;
    private int residenceCount;
    public List<Building> ports;
    public List<Building> trainStations;

    public List<BuildingMilitaryData> militaryBuildingDatas;
    public List<Building> militaryBuildings;
    public int militarySize;

    public List<BuildingProximityBoostData> religiousProximityPointsDatas;

    public Headquarters headquarters;
    public Dictionary<BuildingID, int> buildingCountLimitDict;

    public List<Track> tracks;

    public List<Unit> units;
    public List<Unit> carrierUnits;

    public List<UnitDemand> unitDemands;

    /// <summary>
    /// Quantities are kept per ItemID and per Item.Category, with itemQuantityChangeDict holding a
    /// separate int per item.
    /// </summary>
    public List<Item> items;
    public Dictionary<ItemID, int> itemQuantityDict;
    public Dictionary<Item.Category, int> itemCategoryQuantityDict;
    public Dictionary<ItemID, int> itemQuantityChangeDict;

    /// <summary>
    /// Each history is a Queue, so values leave in first-in, first-out order and the front always
    /// holds the oldest entry still kept.
    /// </summary>
    public Dictionary<ItemID, Queue<int>> itemQuantityDayHistoryDict;
    public Dictionary<Item.Category, Queue<int>> itemCategoryQuantityDayHistoryDict;

    public Dictionary<ItemID, Queue<int>> itemQuantityWeekHistoryDict;
    public Dictionary<Item.Category, Queue<int>> itemCategoryQuantityWeekHistoryDict;

    public Dictionary<ItemID, Queue<int>> itemQuantityMonthHistoryDict;
    public Dictionary<Item.Category, Queue<int>> itemCategoryQuantityMonthHistoryDict;
    /// <summary>
    /// Counter kept beside the quantity week histories; countSinceItemCurrentRateLastWeekRecord
    /// plays the same part for the rate histories.
    /// </summary>
    private int countSinceItemQuantityLastWeekRecord;


    /// <summary>
    /// Rate histories are floats and split four ways, current or maximum and production or
    /// consumption, each with day and week queues but no month queue.
    /// </summary>
    public Dictionary<ItemID, Queue<float>> itemCurrentProductionRateDayHistoryDict;
    public Dictionary<Item.Category, Queue<float>> itemCategoryCurrentProductionRateDayHistoryDict;
    public Dictionary<ItemID, Queue<float>> itemCurrentProductionRateWeekHistoryDict;
    public Dictionary<Item.Category, Queue<float>> itemCategoryCurrentProductionRateWeekHistoryDict;

    public Dictionary<ItemID, Queue<float>> itemMaximumProductionRateDayHistoryDict;
    public Dictionary<Item.Category, Queue<float>> itemCategoryMaximumProductionRateDayHistoryDict;
    public Dictionary<ItemID, Queue<float>> itemMaximumProductionRateWeekHistoryDict;
    public Dictionary<Item.Category, Queue<float>> itemCategoryMaximumProductionRateWeekHistoryDict;

    public Dictionary<ItemID, Queue<float>> itemCurrentConsumptionRateDayHistoryDict;
    public Dictionary<Item.Category, Queue<float>> itemCategoryCurrentConsumptionRateDayHistoryDict;
    public Dictionary<ItemID, Queue<float>> itemCurrentConsumptionRateWeekHistoryDict;
    public Dictionary<Item.Category, Queue<float>> itemCategoryCurrentConsumptionRateWeekHistoryDict;

    public Dictionary<ItemID, Queue<float>> itemMaximumConsumptionRateDayHistoryDict;
    public Dictionary<Item.Category, Queue<float>> itemCategoryMaximumConsumptionRateDayHistoryDict;
    public Dictionary<ItemID, Queue<float>> itemMaximumConsumptionRateWeekHistoryDict;
    public Dictionary<Item.Category, Queue<float>> itemCategoryMaximumConsumptionRateWeekHistoryDict;
    private int countSinceItemCurrentRateLastWeekRecord;


    /// <summary>
    /// Demands are kept per item and per category, each with a set of building uids and a separate
    /// int count per key.
    /// </summary>
    private List<ItemDemand> itemDemands;
    public Dictionary<ItemID, HashSet<int>> itemUrgentDemandBuildingUIdHashDict;
    public Dictionary<ItemID, int> itemUrgentDemandBuildingCountDict;

    private List<ItemCategoryDemand> itemCategoryDemands;
    public Dictionary<Item.Category, HashSet<int>> itemCategoryUrgentDemandBuildingUIdHashes;
    public Dictionary<Item.Category, int> itemCategoryUrgentDemandBuildingCounts;

    public int totalStorage;
    public int usedStorage;
    public List<BuildingStorageData> buildingStorageDatas;

    /// <summary>
    /// Counts residences per satisfaction state; unsatisfiedResidences holds Building references,
    /// with ppUnsatisfiedResidencesUIds holding int uids beside it.
    /// </summary>
    public Dictionary<BuildingActiveNeedsData.SatisfactionState, int> residenceSatisfactionCounts;
    public int residenceUnsatisfactionCount;
    public HashSet<Building> unsatisfiedResidences;
    private HashSet<int> ppUnsatisfiedResidencesUIds;

    private Dictionary<Age, int> residenceCountDict;
    public Dictionary<Age, int> residenceSatisfactionAgeCountDict;

    /// <summary>
    /// Finished techs sit in a set, while techs in progress map to a Building, with
    /// ppResearchingTechUIdDict holding an int for each such tech.
    /// </summary>
    public HashSet<TechID> researchedTechHash;
    public Dictionary<TechID, Building> researchingTechDict;
    private Dictionary<TechID, int> ppResearchingTechUIdDict;
    public List<PlayerResearchStatsEntry> researchStatEntries;
    public Dictionary<TechID, int> researchRepeatedCountDict;

    /// <summary>
    /// Natural-resource availability and visibility are tracked per NaturalResourceID both as
    /// counts and as sets or lists of group ids and uids;
    /// ppAvailableMountainNaturalResourceMinesDict keeps an int array per key beside the mine
    /// lists.
    /// </summary>
    public Dictionary<NaturalResourceID, HashSet<int>> availableNaturalResourceGroupIdsHashDict;
    public Dictionary<NaturalResourceID, List<int>> availableNaturalResourceGroupBuildingUIdsDict;
    public Dictionary<NaturalResourceID, List<MountainNaturalResourceMine>> availableMountainNaturalResourceMinesDict;
    private Dictionary<NaturalResourceID, int[]> ppAvailableMountainNaturalResourceMinesDict;

    public Dictionary<NaturalResourceID, int> availableNaturalResourceCount;
    public Dictionary<NaturalResourceID, int> visibleNaturalResourceCount;
    public Dictionary<NaturalResourceID, HashSet<int>> visibleNaturalResourceGroupIdDict;
    public Dictionary<NaturalResourceID, HashSet<int>> visibleMountainNaturalResourceMineUIdDict;
    public Dictionary<NaturalResourceID, List<NaturalResourceGroup>> availableNaturalResourceGroupDict;

    public int availableTreeCount;
    public int availableGrownTreeCount;
    public int treesPlantedCount;

    /// <summary>
    /// Fish are held as WaterContent references, with ppAvailableFishUIds as an int array beside
    /// them.
    /// </summary>
    public List<WaterContent> availableFish;
    private int[] ppAvailableFishUIds;

    public Dictionary<WaterContentID, HashSet<int>> visibleWaterContentUIdDict;
    public Dictionary<WaterContentID, HashSet<int>> visibleWaterContentGroupIdDict;
    public int availableFertileLayersCount;


    public Queue<BuildingItemArrivalRecord> recentBuildingItemArrivalRecords;
    private int recentProductionItemArrivalInTimeCount;
    public float globalProductionItemJourneyTimeFactor;
    public List<float> globalProductivityHistory;
    public List<float> globalResourceProductionRateHistory;
    /// <summary>
    /// Records the tick of the last productivity check, to be compared against the 300 interval
    /// above.
    /// </summary>
    private int lastGlobalProductivityCheckTick;
    public float globalProductivity;
    /// <summary>
    /// Running total and count kept together; an average taken as value over count means nothing
    /// while the count is zero, and a float division by zero gives NaN or infinity instead of
    /// throwing.
    /// </summary>
    public float wholeGameGlobalProductivityValue;
    public int wholeGameGlobalProductivityCount;
    public float globalResourceProductionRate;
    public float highestGlobalResourceProductionRate;

    /// <summary>
    /// blockedRoadsCount is an int stored apart from blockedRoadsUnitUIdsHash, so the two match
    /// only if both are updated together.
    /// </summary>
    public int blockedRoadsCount;
    public int maxBlockedRoadsCount;
    public HashSet<int> blockedRoadsUnitUIdsHash;
    public int totalItemsProduced;
    public bool hasCompletedTutorial;


    public Dictionary<BuildingID, Age> lastSelectedBuildingAgeDict;

    public HashSet<FloorIntVector2> forestryLayersCoordsHash;
    public HashSet<int> discoveredLandMasses;

    // train signals system
    public List<TrainSignalBlock> trainSignals;
    /// <summary>
    /// Private counter for issuing train signal uids.
    /// </summary>
    private int currentTrainSignalUId;

    // scout
    private int scoutCount;

    public int vCount;

    private Age zzz_currentAge;
    private Dictionary<Age, int> zzz_militarySizeAgeDict;

    /// <summary>
    /// Religious and technology points each use their own PlayerPointsData.
    /// </summary>
    public PlayerPointsData religiousPointsData;
    public PlayerPointsData technologyPointsData;

    public List<UserCommand> userCommands;

    public List<Notification2> notifications2;
    /// <summary>
    /// Maps an int id to a Notification2 beside the notifications2 list, so lookup by id needs no
    /// scan of the list.
    /// </summary>
    private Dictionary<int, Notification2> notification2Dict;

    // Deprecated by Notification2
    public List<Notification> zzz_notifications;
    private Dictionary<int, Notification> zzz_notificationDict;

    /// <summary>
    /// Private counter for issuing notification ids.
    /// </summary>
    private int currentNotificationId;
    public Dictionary<InWorldEntityOverlayBaseUI.Type, bool> inWorldOverlayToggleDict;

    public zzzTutorialManager tutorialManager;

    /// <summary>
    /// The same kind of coordinates held twice: the HashSet gives quick membership tests, the List
    /// keeps an ordered sequence; both change only when each is updated.
    /// </summary>
    public HashSet<FloorIntVector2> ccOwnedTileCoordsHash;
    public List<FloorIntVector2> ccOwnedTileCoords;

    /// <summary>
    /// Bounds of a rectangle in tile coordinates, min and max on each axis.
    /// </summary>
    public int minFogOfWarX;
    public int maxFogOfWarX;
    public int minFogOfWarY;
    public int maxFogOfWarY;

    public HashSet<FloorIntVector2> availableMilitaryCoordHash;
    public Dictionary<FloorIntVector2, HashSet<int>> bannedMilitaryCoordBuildingUIdDict;

    /// <summary>
    /// Relationships live in a list and in a dictionary keyed by byte, the same type as gameId.
    /// </summary>
    private List<PlayerRelationship> relationships;
    private Dictionary<byte, PlayerRelationship> relationshipDict;

    private bool isAtWar;

    private int victoryTick;
    private int victoryScore;
    public XXHash xxHash;

    public PlayerGameCompleteData gameCompleteData;
    public PlayerCashMoneyData cashMoneyData;
    public PlayerVictoryPointData victoryPointData;
    public PlayerTraderData traderData;

    public GameUI.InGameEntityInfoMode inGameEntityInfoMode;

    /// <summary>
    /// Advice moves through a queue of AdviceType, a dictionary of current items, a set of
    /// completed types and a public list of current items.
    /// </summary>
    private Queue<AdviceType> adviceTypeQueue;
    private Dictionary<AdviceType, PlayerAdviceItem> currentAdviceItemsDict;
    private HashSet<AdviceType> completedAdviceHash;
    public List<PlayerAdviceItem> currentAdviceItems;

    /// <summary>
    /// IsAI reads only ai2, so setting ai alone does not make this player count as AI.
    /// </summary>
    public AILogic ai;
    public AI2LogicData ai2;

    public Dictionary<int, HashSet<string>> customLogs; // persistent

    public string colonyName; // persistent

    /// <summary>
    /// Transport connections get int uids from this private counter and are held both in a list and
    /// in a dictionary keyed by that uid.
    /// </summary>
    private int currentTransportConnectionUId;
    private List<TransportConnection> transportConnections;
    private Dictionary<int, TransportConnection> transportConnectionUIdDict;

    private List<TechInfo> allRemainingTechs;

    private Dictionary<int, int> beerAchievementDict;
    private bool hasManuallyDestroyedItem;

    public HashSet<int> clipboardExportBuildingUIdHash;
    public HashSet<int> clipboardImportBuildingUIdHash;
    public HashSet<int> clipboardConstructionImportBuildingUIdHash;
    public HashSet<ItemID> clipboardBlacklistItemTypeIdHash;
    public HashSet<ItemID> clipboardBlacklistExcStorageItemTypeIdHash;
    public HashSet<ItemID> clipboardWhitelistItemTypeIdHash;
    public HashSet<ItemID> clipboardWhitelistStorageOnlyItemTypeIdHash;

    #region Order Calculation Systems

    /// <summary>
    /// The index is an int kept beside the list, so if the list shrinks a stored index can point
    /// past its end, and reading by it needs a bounds check.
    /// </summary>
    private List<Entity> unconnectedBuildings;
    private int unconnectedBuildingIndex;

    private List<Entity> inactiveForestries;

    private int verificationNum;

    #endregion

    /// <summary>
    /// Camera views stored by int key.
    /// </summary>
    public Dictionary<int, CameraView> jumpLocationCameraViewDict;
    public HashSet<BuildingID> buildingAvailabilityHash;

    /// <summary>
    /// Gameplay multipliers stored as floats, one of them public and the rest private, with a
    /// per-building-type production speed dictionary.
    /// </summary>
    public float proximityBoostMultiplier;

    private float floraGrowthMultiplier;
    private float constructionSpeedMultiplier;
    private float arrowDamageMultiplier;
    private float cannonballDamageMultiplier;
    private float armourDamageReductionMultiplier;
    private float repairHitPointMultiplier;
    private float miningSpeedMultiplier;
    private float researchSpeedMultiplier;
    private float vehicleSpeedMultiplier;
    private Dictionary<BuildingID, float> buildingProductionSpeedMultiplierDict;

    /// <summary>
    /// Overlay entries per tile coordinate, with the current display and colour types stored beside
    /// them.
    /// </summary>
    public Dictionary<FloorIntVector2, PlayerFixedOverlayCoordEntry> fixedOverlayCoordDict;
    public PlayerFixedOverlayCoordEntry.DisplayType currentFixedOverlayCoordEntryDisplayType;
    public PlayerFixedOverlayCoordEntry.ColourType currentFixedOverlayCoordEntryColourType;

    private float landRouteSpeedBoost;
    private float boatSpeedBoost;

    public Team team;
    /// <summary>
    /// Private list of prepared ChangeBuildingPrioritisationUserCommand values.
    /// </summary>
    private List<ChangeBuildingPrioritisationUserCommand> mpPreparedPrioritisationStateCommands;

    public List<PlayerDebugFloorTileLayerEntry> debugFloorTileLayerEntries;

    public Dictionary<ItemID, int> tradeTerminalItemSuppliedDict;

    private HashSet<int> tempBuildingUIdHash;
    private List<PlayerFixedOverlayCoordEntry> tempEntries;

    private int coordOverlayGridId;

    #region Events

    /// <summary>
    /// Field-like events stay null until a handler is added, so raising one needs a null check or
    /// ?.Invoke; outside code can only subscribe and unsubscribe, and only Player code can raise
    /// them.
    /// </summary>
    public event System.Action onBuildingCreated;
    public event Action<Building> onBuildingConstructionCompleted;
    public event Action<TechID> onResearchedTech;
    public event System.Action onRoadCreated;
    public event System.Action onPathCreated;
    public event Action<PlayerColourId> onColourChanged;

    #endregion

    #region Debug

    public List<Player.DebugFloorTileLayerLoadMismatch> mismatches;

    #endregion




    /// <summary>
    /// The casts to object force a reference comparison that no == overload can change, so this is
    /// true only for the exact instance stored in me and false whenever me is null.
    /// </summary>
    public bool IsMe()
    {
        return (object)this == (object)me;
    }

    /// <summary>
    /// True whenever ai2 is non-null, whatever the ai field holds.
    /// </summary>
    public bool IsAI()
    {
        return this.ai2 != null;
    }
}

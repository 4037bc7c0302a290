/*
 * Creates, runs and stores one player's state over a game. OnCreation, and Deserialise on load,
 * call AllocateCollections, which builds every list and gives each enum-keyed dictionary a zero or
 * an empty collection per enum value, so later code can index them without checks. BookActions
 * puts each periodic step on the game's timeline at its own interval. The step methods here keep
 * the day and week item histories, the productivity averages, notification expiry and the advice
 * rotation. Discover and ClaimHomeLand grow the sets of known islands, deposit groups and fish.
 * Serialise writes these sets and Deserialise reads them back in the same order, after which
 * OnPostDeserialise resolves the vanquisher and refills the per-type building lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public partial class Player
{
	/// <summary>
	/// How long a notification stays, in ticks.
	/// </summary>
	const int NOTIFICATION_LIFETIME = 600;
	/// <summary>
	/// How many records each history keeps; a week record is taken every seventh day record.
	/// </summary>
	const int HISTORY_LENGTH = 30;
	/// <summary>
	/// A week record falls on every seventh call of each history step, not on a calendar week.
	/// </summary>
	const int DAYS_PER_WEEK = 7;
	/// <summary>
	/// Cap on the arrival queue that RecordItemArrival averages over; when a record beyond this
	/// count arrives, the oldest one is dropped.
	/// </summary>
	const int RECENT_ARRIVAL_RECORD_COUNT = 50;
	/// <summary>
	/// The periodic steps and their intervals in ticks: the item histories are taken once a game
	/// day, and the checks that have no interval of their own run every second.
	/// </summary>
	static readonly Dictionary<Action, int> actionIntervals = new Dictionary<Action, int>
	{
		{ Action.Check_Advice, ADVICE_CHECK_PROCESS_INTERVAL },
		{ Action.Calculate_Global_Productivity, CALCULATE_GLOBAL_PRODUCTIVITY_PROCESS_INTERVAL },
		{ Action.Process_Cash_Money_Records, CASH_MONEY_RECORDS_PROCESS_INTERVAL },
		{ Action.Process_Item_History, GameTimeExtensions.TICKS_PER_SECOND * GameTimeExtensions.SECONDS_PER_DAY },
		{ Action.Process_Item_Rates_History, GameTimeExtensions.TICKS_PER_SECOND * GameTimeExtensions.SECONDS_PER_DAY },
		{ Action.Check_Notification_Expirations, GameTimeExtensions.TICKS_PER_SECOND },
		{ Action.Recheck_Item_Exports, GameTimeExtensions.TICKS_PER_SECOND },
		{ Action.Check_Market_Contracts, GameTimeExtensions.TICKS_PER_SECOND },
		{ Action.Recheck_Victory_Conditions, GameTimeExtensions.TICKS_PER_SECOND },
	};

	/// <summary>
	/// Serialise stores this state, and RegisterDefeat moves a player to Defeated unless it has
	/// already won.
	/// </summary>
	public enum GameplayState
	{
		Playing,
		Defeated,
	}

	public enum Type
	{
	}

	/// <summary>
	/// AI2_Process_Job and Game_Time_Up have no entry in actionIntervals; BookActions books them
	/// separately, the first only for a player with a computer mind and the second only once, at
	/// the tick limit.
	/// </summary>
	public enum Action
	{
		AI2_Process_Job,
		Process_Item_History,
		Check_Notification_Expirations,
		Game_Time_Up,
		Recheck_Item_Exports,
		Calculate_Global_Productivity,
		Process_Cash_Money_Records,
		Check_Advice,
		Process_Item_Rates_History,
		Check_Market_Contracts,
		Recheck_Victory_Conditions,
	}

	/// <summary>
	/// Pairs a saved floor-layer entry with the occupier uid found there after load;
	/// foundOccupierUId is -1 when the tile, the layer or the occupier is missing.
	/// </summary>
	public class DebugFloorTileLayerLoadMismatch
	{
		public PlayerDebugFloorTileLayerEntry entry;
		public int foundOccupierUId;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Makes a new player with every collection the game reads, and a key for each id in the
	/// dictionaries that are indexed directly.
	/// </summary>
	public void OnCreation(byte gameId, string name)
	{
		// Deserialise does not go through here; it calls AllocateCollections itself and then reads
		// the game id and name from the buffer.
		this.gameId = gameId;
		this.name = name;
		AllocateCollections();
	}

	//---------------------------------------------------------------------------------------------------
	void AllocateCollections()
	{
		// Deserialise calls this before reading anything, so a load always starts from empty
		// collections and does not add to those of an earlier state.
		landRoutes = new List<LandRoute>();
		boats = new List<Boat>();
		trains = new List<Train>();
		bridges = new List<Bridge>();
		flags = new List<Flag>();
		buildings = new List<Building>();
		ports = new List<Building>();
		tracks = new List<Track>();
		units = new List<Unit>();
		items = new List<Item>();
		buildingStorageDatas = new List<BuildingStorageData>();
		buildingCountLimitDict = new Dictionary<BuildingID, int>();
		buildingsDict = new Dictionary<BuildingID, List<Building>>();
		buildingsConstructionDict = new Dictionary<BuildingID, List<Building>>();
		buildingCountDict = new Dictionary<BuildingID, int>();
		// Every BuildingID gets an empty list and a zero count here, so code that indexes
		// buildingsDict or buildingCountDict by type, as OnPostDeserialise does, never meets a
		// missing key.
		foreach (BuildingID buildingId in EnumUtil.GetValues<BuildingID>())
		{
			buildingsDict[buildingId] = new List<Building>();
			buildingsConstructionDict[buildingId] = new List<Building>();
			buildingCountDict[buildingId] = 0;
		}
		ageBuildingCountDict = new Dictionary<Age, Dictionary<BuildingID, int>>();
		foreach (Age age in EnumUtil.GetValues<Age>())
		{
			// The copy constructor gives each age its own dictionary that starts with every
			// building id at zero, so a change in one age's counts does not show in another's.
			ageBuildingCountDict[age] = new Dictionary<BuildingID, int>(buildingCountDict);
		}
		itemQuantityDict = new Dictionary<ItemID, int>();
		itemQuantityChangeDict = new Dictionary<ItemID, int>();
		// Unlike the dictionaries around it, this one gets no keys here, which is why
		// HasProducedItem reads it through TryGetValue.
		itemHasProducedDict = new Dictionary<ItemID, bool>();
		itemQuantityDayHistoryDict = new Dictionary<ItemID, Queue<int>>();
		itemQuantityWeekHistoryDict = new Dictionary<ItemID, Queue<int>>();
		itemCurrentProductionRateDayHistoryDict = new Dictionary<ItemID, Queue<float>>();
		itemCurrentProductionRateWeekHistoryDict = new Dictionary<ItemID, Queue<float>>();
		// Both item history steps index these dictionaries by every ItemID, so each id needs its
		// queue before the first day's record.
		foreach (ItemID itemId in EnumUtil.GetValues<ItemID>())
		{
			itemQuantityDict[itemId] = 0;
			itemQuantityChangeDict[itemId] = 0;
			itemQuantityDayHistoryDict[itemId] = new Queue<int>();
			itemQuantityWeekHistoryDict[itemId] = new Queue<int>();
			itemCurrentProductionRateDayHistoryDict[itemId] = new Queue<float>();
			itemCurrentProductionRateWeekHistoryDict[itemId] = new Queue<float>();
		}
		availableNaturalResourceGroupIdsHashDict = new Dictionary<NaturalResourceID, HashSet<int>>();
		availableNaturalResourceGroupBuildingUIdsDict = new Dictionary<NaturalResourceID, List<int>>();
		availableMountainNaturalResourceMinesDict = new Dictionary<NaturalResourceID, List<MountainNaturalResourceMine>>();
		availableNaturalResourceCount = new Dictionary<NaturalResourceID, int>();
		visibleNaturalResourceCount = new Dictionary<NaturalResourceID, int>();
		visibleNaturalResourceGroupIdDict = new Dictionary<NaturalResourceID, HashSet<int>>();
		visibleMountainNaturalResourceMineUIdDict = new Dictionary<NaturalResourceID, HashSet<int>>();
		// Discover and Deserialise index these by the type id of whatever they meet, so every
		// NaturalResourceID must have a set and a count in place.
		foreach (NaturalResourceID naturalResourceId in EnumUtil.GetValues<NaturalResourceID>())
		{
			availableNaturalResourceGroupIdsHashDict[naturalResourceId] = new HashSet<int>();
			availableNaturalResourceGroupBuildingUIdsDict[naturalResourceId] = new List<int>();
			availableMountainNaturalResourceMinesDict[naturalResourceId] = new List<MountainNaturalResourceMine>();
			availableNaturalResourceCount[naturalResourceId] = 0;
			visibleNaturalResourceCount[naturalResourceId] = 0;
			visibleNaturalResourceGroupIdDict[naturalResourceId] = new HashSet<int>();
			visibleMountainNaturalResourceMineUIdDict[naturalResourceId] = new HashSet<int>();
		}
		visibleWaterContentUIdDict = new Dictionary<WaterContentID, HashSet<int>>();
		visibleWaterContentGroupIdDict = new Dictionary<WaterContentID, HashSet<int>>();
		foreach (WaterContentID waterContentId in EnumUtil.GetValues<WaterContentID>())
		{
			visibleWaterContentUIdDict[waterContentId] = new HashSet<int>();
			visibleWaterContentGroupIdDict[waterContentId] = new HashSet<int>();
		}
		researchedTechHash = new HashSet<TechID>();
		researchStatEntries = new List<PlayerResearchStatsEntry>();
		availableFish = new List<WaterContent>();
		recentBuildingItemArrivalRecords = new Queue<BuildingItemArrivalRecord>();
		globalProductivityHistory = new List<float>();
		discoveredLandMasses = new HashSet<int>();
		trainSignals = new List<TrainSignalBlock>();
		userCommands = new List<UserCommand>();
		notifications2 = new List<Notification2>();
		notification2Dict = new Dictionary<int, Notification2>();
		// The hash uses FloorIntVector2IDComparer, so tile coordinates are matched by that
		// comparer and not by the type's default equality.
		ccOwnedTileCoordsHash = new HashSet<FloorIntVector2>(FloorIntVector2IDComparer.instance);
		ccOwnedTileCoords = new List<FloorIntVector2>();
		// Seeded with every advice type in enum order; CheckNextAdvice rotates through this queue,
		// so each type is checked once per full turn.
		adviceTypeQueue = new Queue<AdviceType>(EnumUtil.GetValues<AdviceType>());
		currentAdviceItemsDict = new Dictionary<AdviceType, PlayerAdviceItem>();
		completedAdviceHash = new HashSet<AdviceType>();
		currentAdviceItems = new List<PlayerAdviceItem>();
		customLogs = new Dictionary<int, HashSet<string>>();
		transportConnections = new List<TransportConnection>();
		transportConnectionUIdDict = new Dictionary<int, TransportConnection>();
		unconnectedBuildings = new List<Entity>();
		unconnectedBuildingIndex = -1;
		inactiveForestries = new List<Entity>();
		tradeTerminalItemSuppliedDict = new Dictionary<ItemID, int>();
		debugFloorTileLayerEntries = new List<PlayerDebugFloorTileLayerEntry>();
		mismatches = new List<DebugFloorTileLayerLoadMismatch>();
		buildingProductionSpeedMultiplierDict = new Dictionary<BuildingID, float>();
		residences = new List<Building>();
		// The cash and trader data keep a reference back to this player.
		cashMoneyData = new PlayerCashMoneyData { player = this };
		traderData = new PlayerTraderData { player = this };
		gameCompleteData = new PlayerGameCompleteData();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Books the first run of each periodic step in the game, of a computer player's jobs too, at
	/// the next tick of its beat since the game's start, so a loaded game keeps the beat; and the
	/// time-up at the game's tick limit.
	/// </summary>
	public void BookActions(Game game)
	{
		// Example: with gameTick 250 and an interval of 60, 250 + 60 - 10 gives 300, the next
		// multiple of 60. At gameTick 240 it also gives 300, so the first run always falls
		// strictly after the current tick. Every interval must be above zero because of the
		// modulo.
		foreach (KeyValuePair<Action, int> pair in actionIntervals)
		{
			game.AddPlayerActionTimestamp(game.gameTick + pair.Value - game.gameTick % pair.Value, new PlayerActionTimestamp { player = this, action = pair.Key, interval = pair.Value });
		}
		// Only a player with a computer mind gets the job step; BookActions must be called after
		// CreateAI for such a player, or no job step is booked.
		if (ai2 != null)
		{
			game.AddPlayerActionTimestamp(game.gameTick + GameTimeExtensions.TICKS_PER_SECOND - game.gameTick % GameTimeExtensions.TICKS_PER_SECOND, new PlayerActionTimestamp { player = this, action = Action.AI2_Process_Job, interval = GameTimeExtensions.TICKS_PER_SECOND });
		}
		// A limit of int.MaxValue books no time-up. The time-up carries no interval, unlike the
		// periodic steps.
		if (game.gameTickLimit < int.MaxValue)
		{
			game.AddPlayerActionTimestamp(game.gameTickLimit, new PlayerActionTimestamp { player = this, action = Action.Game_Time_Up });
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// At the start the player holds the island its headquarters stands on, and knows it; a tile
	/// already held by a player before it stays that player's.
	/// </summary>
	public void ClaimHomeLand()
	{
		FloorTile headquartersTile = headquarters.occupierData.mainBaseLayer.parentTile;
		// The home tile is discovered before it is claimed, so the island and its deposits are
		// known before ProcessGainedTile runs on any of its tiles.
		Discover(headquartersTile);
		LandMass landMass = Game.instance.floorData.landMasses.Find(land => land.coords.Contains(headquartersTile.coord));
		// When no land mass holds the headquarters tile, only that single tile is claimed.
		foreach (FloorIntVector2 coord in landMass != null ? landMass.coords : new List<FloorIntVector2> { headquartersTile.coord })
		{
			FloorTile floorTile = Game.instance.floorData.GetFloorTile(coord);
			// Tiles that already have an owner are skipped and ProcessGainedTile is not called for
			// them.
			if (floorTile.owner == null)
			{
				floorTile.owner = this;
				ProcessGainedTile(floorTile);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The player comes to know the tile: the island it is part of, with the deposits and mines on
	/// that island, and the fish on the tile.
	/// </summary>
	public void Discover(FloorTile floorTile)
	{
		List<LandMass> landMasses = Game.instance.floorData.landMasses;
		int index = landMasses.FindIndex(landMass => landMass.coords.Contains(floorTile.coord));
		// The whole island is walked only the first time its index is added to
		// discoveredLandMasses. Later calls on the same island, and tiles on no island, walk just
		// the given tile, so fish on that tile still become visible.
		foreach (FloorIntVector2 coord in index > -1 && discoveredLandMasses.Add(index) ? landMasses[index].coords : new List<FloorIntVector2> { floorTile.coord })
		{
			foreach (FloorTileLayer layer in Game.instance.floorData.GetFloorTile(coord).layers)
			{
				// A deposit group's amount is added to the visible count only when its group id
				// first enters the set, so a group spread over many tiles is counted once.
				// Deposits with group id -1 belong to no group and are not counted.
				if (layer.HasOccupier(out NaturalResource naturalResource) && naturalResource.groupId > -1 && visibleNaturalResourceGroupIdDict[naturalResource.typeId].Add(naturalResource.groupId))
				{
					visibleNaturalResourceCount[naturalResource.typeId] += Game.instance.naturalResourceGroupDict[naturalResource.groupId].GetTotalAmount();
				}
				if (layer.HasOccupier(out MountainNaturalResourceMine mine))
				{
					// Mines are kept by uid in a set, so finding the same mine again adds nothing.
					visibleMountainNaturalResourceMineUIdDict[mine.naturalResourceTypeId].Add(mine.uid);
				}
				foreach (WaterContent waterContent in layer.environmentOccupiers.OfType<WaterContent>())
				{
					visibleWaterContentUIdDict[waterContent.typeId].Add(waterContent.uid);
					// Fish with group id -1 are seen by uid but add no shoal group.
					if (waterContent.groupId > -1)
					{
						visibleWaterContentGroupIdDict[waterContent.typeId].Add(waterContent.groupId);
					}
				}
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Lets go of the game: the player's entities, its computer mind and the listeners to its events.
	/// </summary>
	public void UnInit()
	{
		// The null checks let this run on a player whose collections were never allocated.
		buildings?.Clear();
		boats?.Clear();
		units?.Clear();
		flags?.Clear();
		transportConnections?.Clear();
		transportConnectionUIdDict?.Clear();
		team = null;
		ai = null;
		ai2 = null;
		// Clearing the event fields drops every subscriber, so nothing still listening keeps this
		// player alive or gets called after the player leaves the game.
		onBuildingCreated = null;
		onBuildingConstructionCompleted = null;
		onResearchedTech = null;
		onRoadCreated = null;
		onPathCreated = null;
		onColourChanged = null;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A tech is researched: it joins the research history, and whoever listens is told.
	/// </summary>
	public void CompleteResearch(TechID techId, int startResearchTick)
	{
		// A tech already in the set returns here, so a repeated completion adds no second stats
		// entry and fires no event.
		if (!researchedTechHash.Add(techId))
		{
			return;
		}
		// The completion tick is the game's current tick, not a value passed in.
		researchStatEntries.Add(new PlayerResearchStatsEntry { techId = techId, startResearchTick = startResearchTick, completeResearchTick = Game.instance.gameTick });
		onResearchedTech?.Invoke(techId);
		if (IsMe())
		{
			GameEventAggregator.Emit("meResearchedTech");
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// An item reached the building it was sent to. The colony's journey-time factor is the average
	/// of the recent arrivals.
	/// </summary>
	public void RecordItemArrival(BuildingItemArrivalRecord record)
	{
		// The queue holds at most RECENT_ARRIVAL_RECORD_COUNT records; the enqueue comes first, so
		// the count is never zero at the division below.
		recentBuildingItemArrivalRecords.Enqueue(record);
		if (recentBuildingItemArrivalRecords.Count > RECENT_ARRIVAL_RECORD_COUNT)
		{
			recentBuildingItemArrivalRecords.Dequeue();
		}
		// Example: with records of 1.0, 1.5 and 2.0 in the queue, the total is 4.5 and the factor
		// becomes 4.5 / 3 = 1.5. The whole queue is summed again on each arrival.
		float total = 0f;
		foreach (BuildingItemArrivalRecord recent in recentBuildingItemArrivalRecords)
		{
			total += recent.journeyTimeFactor;
		}
		globalProductionItemJourneyTimeFactor = total / recentBuildingItemArrivalRecords.Count;
		if (IsMe())
		{
			GameEventAggregator.Emit("meColonyStatsGlobalProductionItemJourneyTimeChanged");
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The latest age the player has a building of; the first age before it has any.
	/// </summary>
	public Age GetCurrentAge()
	{
		// Age values are compared by their order in the enum, so an age counts as later when its
		// value is greater. An age whose counts are all zero is passed over even if an earlier one
		// is not.
		Age currentAge = Age.LEVEL_1;
		foreach (KeyValuePair<Age, Dictionary<BuildingID, int>> pair in ageBuildingCountDict)
		{
			if (pair.Key > currentAge && pair.Value.Values.Any(count => count > 0))
			{
				currentAge = pair.Key;
			}
		}
		return currentAge;
	}

	//---------------------------------------------------------------------------------------------------
	public bool HasProducedItem(ItemID itemTypeId)
	{
		bool hasProduced;
		// Item ids never set are read as false.
		return itemHasProducedDict.TryGetValue(itemTypeId, out hasProduced) && hasProduced;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Checks the next hint in turn; every hint comes round again.
	/// </summary>
	void CheckNextAdvice()
	{
		// Taking the type from the front and putting it straight back at the end keeps the queue
		// size fixed and gives a round-robin over all advice types.
		AdviceType adviceType = adviceTypeQueue.Dequeue();
		adviceTypeQueue.Enqueue(adviceType);
		CheckAdvice(adviceType);
	}

	//---------------------------------------------------------------------------------------------------
	void ForceCheckAdvice(AdviceType adviceType)
	{
		// Checks the given type at once and leaves the rotation order in adviceTypeQueue as it is.
		CheckAdvice(adviceType);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Records each item's quantity into its day history, and every seventh day into its week
	/// history.
	/// </summary>
	void ProcessItemQuantityHistory()
	{
		// The counter is raised before the test. Example: at 6 it becomes 7, which is at least
		// DAYS_PER_WEEK, so this call writes a week record and the counter starts again at 0.
		bool isWeekRecord = ++countSinceItemQuantityLastWeekRecord >= DAYS_PER_WEEK;
		if (isWeekRecord)
		{
			countSinceItemQuantityLastWeekRecord = 0;
		}
		foreach (KeyValuePair<ItemID, int> pair in itemQuantityDict)
		{
			// Each queue goes through Record, so the day history keeps the last HISTORY_LENGTH
			// daily values and the week history the last HISTORY_LENGTH weekly ones.
			Record(itemQuantityDayHistoryDict[pair.Key], pair.Value);
			if (isWeekRecord)
			{
				Record(itemQuantityWeekHistoryDict[pair.Key], pair.Value);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Records each item's change since the last record as its current rate, day and week, and
	/// starts counting the change again.
	/// </summary>
	void ProcessItemRateHistory()
	{
		// This counter is separate from the quantity history's counter, so the two steps can reach
		// their week records on different calls.
		bool isWeekRecord = ++countSinceItemCurrentRateLastWeekRecord >= DAYS_PER_WEEK;
		if (isWeekRecord)
		{
			countSinceItemCurrentRateLastWeekRecord = 0;
		}
		// The keys are copied first, so zeroing each change below does not write to the dictionary
		// while it is being walked.
		foreach (ItemID itemId in new List<ItemID>(itemQuantityChangeDict.Keys))
		{
			// The integer change goes into a float queue. The week record holds only the change
			// since the last day record, not the sum over the week.
			Record(itemCurrentProductionRateDayHistoryDict[itemId], itemQuantityChangeDict[itemId]);
			if (isWeekRecord)
			{
				Record(itemCurrentProductionRateWeekHistoryDict[itemId], itemQuantityChangeDict[itemId]);
			}
			// Resetting to zero means the next record holds only the change made after this call.
			itemQuantityChangeDict[itemId] = 0;
		}
	}

	//---------------------------------------------------------------------------------------------------
	static void Record<T>(Queue<T> history, T value)
	{
		history.Enqueue(value);
		// Example: with HISTORY_LENGTH 30, the 31st value pushes the count to 31 and the oldest
		// value is dropped, leaving 30.
		if (history.Count > HISTORY_LENGTH)
		{
			history.Dequeue();
		}
	}

	//---------------------------------------------------------------------------------------------------
	void CheckNotificationExpirations()
	{
		// FindAll builds a separate list, so RemoveNotification can take items out of
		// notifications2 without breaking this loop. A notification whose expiration tick equals
		// the current tick counts as expired.
		foreach (Notification2 notification in notifications2.FindAll(n => n.expirationTick <= Game.instance.gameTick))
		{
			RemoveNotification(notification);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void RemoveNotification(Notification2 notification)
	{
		// The list and the id dictionary must always hold the same notifications, so both are
		// updated together here.
		notifications2.Remove(notification);
		notification2Dict.Remove(notification.id);
	}

	//---------------------------------------------------------------------------------------------------
	Notification2 AddNotification(Notification2.Type type, Entity targetEntity, int targetId)
	{
		// The id is raised before use, so ids start above the counter's starting value and rise by
		// one with each notification. The entry expires NOTIFICATION_LIFETIME ticks after the
		// current tick.
		Notification2 notification = new Notification2
		{
			id = ++currentNotificationId,
			playerId = gameId,
			type = type,
			targetEntity = targetEntity,
			targetId = targetId,
			expirationTick = Game.instance.gameTick + NOTIFICATION_LIFETIME,
		};
		notifications2.Add(notification);
		notification2Dict[notification.id] = notification;
		return notification;
	}

	//---------------------------------------------------------------------------------------------------
	void CreateNaturalResourceGroupAvailableNotification(NaturalResourceGroup naturalResourceGroup)
	{
		// The target is given only by the group id, as no entity is passed.
		AddNotification(Notification2.Type.NATURAL_RESOURCE_GROUP_AVAILABLE, null, naturalResourceGroup.id);
	}

	//---------------------------------------------------------------------------------------------------
	void CreateMountainNaturalResourceMineAvailableNotification(MountainNaturalResourceMine mine)
	{
		AddNotification(Notification2.Type.MOUNTAIN_NATURAL_RESOURCE_MINE_AVAILABLE, mine, mine.uid);
	}

	//---------------------------------------------------------------------------------------------------
	void CreateRecoveredCrashedColonyShipNotification(CrashedColonyShip crashedColonyShip)
	{
		AddNotification(Notification2.Type.RECOVERED_CRASHED_COLONY_SHIP, crashedColonyShip, crashedColonyShip.uid);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The player is out of the game: its time is up. A player who has won keeps its win.
	/// </summary>
	void RegisterDefeat()
	{
		// A player that has won returns here, so its state stays as it is and no second game
		// completion is registered.
		if (gameCompleteData.hasWon)
		{
			return;
		}
		// The completion tick is stored before the game is told, so RegisterGameComplete can read
		// it from this player.
		gameplayState = GameplayState.Defeated;
		gameCompleteData.gameCompleteTick = Game.instance.gameTick;
		Game.instance.RegisterGameComplete(this);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Sends every building's idle workers to look again for items to take away.
	/// </summary>
	void DoRecheckAllItemExports()
	{
		// Every building of the player is asked, whatever its type or state.
		foreach (Building building in buildings)
		{
			building.ForceIdleCheck();
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The colony's productivity is the average of its producing buildings'; the first of each game
	/// day is added to the history, and each to the whole game's average.
	/// </summary>
	void CalculateGlobalProductivity()
	{
		float total = 0f;
		int count = 0;
		// Buildings with no production data are left out of both the total and the count. Example:
		// productivities 0.8 and 0.4 with one non-producing building give 1.2 / 2 = 0.6.
		foreach (Building building in buildings)
		{
			if (building.productionData != null)
			{
				total += building.productionData.productivity;
				count++;
			}
		}
		// With no producing buildings the value is 0, and that 0 still counts toward the
		// whole-game average below.
		globalProductivity = count > 0 ? total / count : 0f;
		// Example: if the last check fell in day 3 and the current tick is in day 4, the whole-day
		// numbers differ and the value is added to the history. Further checks in day 4 add
		// nothing.
		if ((int)Game.instance.gameTick.ToGameDays() > (int)lastGlobalProductivityCheckTick.ToGameDays())
		{
			globalProductivityHistory.Add(globalProductivity);
		}
		// The sum and the count are kept apart, so the whole-game average is their quotient over
		// every check, not only the daily ones.
		wholeGameGlobalProductivityValue += globalProductivity;
		wholeGameGlobalProductivityCount++;
		// Updated on every call, so the day comparison always looks at the previous check.
		lastGlobalProductivityCheckTick = Game.instance.gameTick;
	}

	//---------------------------------------------------------------------------------------------------
	void ProcessCashMoneyRecords()
	{
		cashMoneyData.RecordAmount();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Adds to the list every building of the player that boosts what is near it.
	/// </summary>
	void GetProximityBoostBuildings(List<Building> outBuildings)
	{
		// Buildings are appended to the caller's list without clearing it first, so whatever was
		// in it stays.
		foreach (Building building in buildings)
		{
			if (building.GetDataComponent<BuildingProximityBoostData>() != null)
			{
				outBuildings.Add(building);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// How much faster than normal buildings of the type produce; 1 unless boosted.
	/// </summary>
	public float GetBuildingProductionSpeedMultiplier(BuildingID buildingTypeId)
	{
		float multiplier;
		// Building types with no entry in the dictionary return 1, so buildings that have no boost
		// produce at normal speed.
		return buildingProductionSpeedMultiplierDict.TryGetValue(buildingTypeId, out multiplier) ? multiplier : 1f;
	}

	//---------------------------------------------------------------------------------------------------
	public void SetVerification(int verificationNum)
	{
		this.verificationNum = verificationNum;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// After a load, checks that each recorded floor layer still holds the occupier it held when
	/// the game was saved; each that does not is a mismatch.
	/// </summary>
	public void RunDebugFloorTileLayerLoadVerification()
	{
		// The results of a previous run are cleared, so the list reflects only this run.
		mismatches.Clear();
		foreach (PlayerDebugFloorTileLayerEntry entry in debugFloorTileLayerEntries)
		{
			FloorTile floorTile = Game.instance.floorData.GetFloorTile(entry.layerRef.coord);
			// A missing tile or a layer index past the end is read as an empty layer, and both
			// give uid -1 below, like a layer with no occupier.
			FloorTileLayer layer = floorTile != null && entry.layerRef.layerIndex < floorTile.layers.Count ? floorTile.layers[entry.layerRef.layerIndex] : null;
			int occupierUId = layer?.occupier != null ? layer.occupier.uid : -1;
			// An entry saved with uid -1 matches a layer that is now empty or missing, so only a
			// change in who occupies the layer counts as a mismatch.
			if (occupierUId != entry.occupierUId)
			{
				mismatches.Add(new DebugFloorTileLayerLoadMismatch { entry = entry, foundOccupierUId = occupierUId });
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Saves from before water-content groups were kept: the groups of the fish the player sees are
	/// worked out from the fish.
	/// </summary>
	public void ProcessExistingVisibleWaterContents()
	{
		foreach (KeyValuePair<WaterContentID, HashSet<int>> pair in visibleWaterContentUIdDict)
		{
			foreach (int uid in pair.Value)
			{
				// Uids that no longer resolve to a water content are skipped, and so are fish with
				// group id -1.
				WaterContent waterContent = Game.instance.GetEntityByUId<WaterContent>(uid);
				if (waterContent != null && waterContent.groupId > -1)
				{
					visibleWaterContentGroupIdDict[pair.Key].Add(waterContent.groupId);
				}
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	public bool HasResearchedTech(TechID techId)
	{
		// A player with no set yet reports every tech as not researched.
		return researchedTechHash != null && researchedTechHash.Contains(techId);
	}

	/// <summary>
	/// After a load: the vanquisher read back as an id becomes the player again, and each building
	/// stands on its floor layer again, in the game and in the player's lists (the headquarters in
	/// the list of all its buildings only).
	/// </summary>
	public void OnPostDeserialise()
	{
		// Serialise writes NOT_USED when there is no vanquisher, which becomes null here. Any
		// other id is looked up through the player manager, so that player must already be
		// registered when this runs.
		vanquisherPlayer = ppVanquisherPlayerId == NOT_USED ? null : Game.instance.playerManager.GetPlayerByGameId(ppVanquisherPlayerId);
		foreach (Building building in buildings)
		{
			// Deserialise only reads the buildings into the list; their own post-load step and the
			// per-type lists are filled here, so this runs once per load.
			building.OnPostDeserialise();
			if (building != headquarters)
			{
				// The headquarters is left out of the per-type lists, so buildingsDict after a
				// load holds every building except it.
				buildingsDict[building.typeId].Add(building);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The sets of ids the player has found (islands, deposit groups, fish and shoals), each kept
	/// in its dictionary, whose keys every player holds in the same order.
	/// </summary>
	IEnumerable<HashSet<int>> GetDiscoveredIdSets()
	{
		// Serialise and Deserialise both walk this sequence: land masses, then deposit groups per
		// type, then fish uids, then shoal groups. The load reads the sets back in the order the
		// save wrote them, which needs the dictionaries to be filled the same way by
		// AllocateCollections on both sides.
		return new[] { discoveredLandMasses }.Concat(visibleNaturalResourceGroupIdDict.Values).Concat(visibleWaterContentUIdDict.Values).Concat(visibleWaterContentGroupIdDict.Values);
	}

	#region ISerialisable
	/// <summary>
	/// Writes the fields in the exact order Deserialise reads them. Each call returns the next free
	/// offset, which is passed on to the next write and finally returned.
	/// </summary>
	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(gameId, buffer, offset);
		offset = DataEncoder.Encode(uid, buffer, offset);
		offset = DataEncoder.Encode(name, buffer, offset);
		offset = DataEncoder.Encode(colourId, buffer, offset);
		offset = DataEncoder.Encode(seed, buffer, offset);
		offset = DataEncoder.Encode(gameplayState, buffer, offset);
		// A missing vanquisher is written as NOT_USED so the load can tell it apart from a real
		// game id.
		offset = DataEncoder.Encode(vanquisherPlayer != null ? vanquisherPlayer.gameId : NOT_USED, buffer, offset);
		offset = DataEncoder.Encode(didConcede, buffer, offset);
		offset = DataEncoder.Encode(gameCompleteData.hasWon, buffer, offset);
		offset = DataEncoder.Encode(gameCompleteData.gameCompleteTick, buffer, offset);
		offset = DataEncoder.Encode(colonyName, buffer, offset);
		// Only the current cash amount is written, not the cash data's records.
		offset = DataEncoder.Encode(cashMoneyData.GetAmount(), buffer, offset);
		offset = DataEncoder.Encode(traderData.traderReputation, buffer, offset);
		offset = DataEncoder.Encode(traderData.currentAmount, buffer, offset);
		offset = DataEncoder.Encode(militarySize, buffer, offset);
		offset = DataEncoder.Encode(researchedTechHash.Count, buffer, offset);
		foreach (TechID techId in researchedTechHash)
		{
			offset = DataEncoder.Encode(techId, buffer, offset);
		}
		offset = DataEncoder.Encode(researchStatEntries.Count, buffer, offset);
		foreach (PlayerResearchStatsEntry entry in researchStatEntries)
		{
			offset = DataEncoder.Encode(entry.techId, buffer, offset);
			offset = DataEncoder.Encode(entry.startResearchTick, buffer, offset);
			offset = DataEncoder.Encode(entry.completeResearchTick, buffer, offset);
		}
		// Only whether the player is an AI is kept; the load makes a fresh computer mind when this
		// is true.
		offset = DataEncoder.Encode(IsAI(), buffer, offset);
		offset = DataEncoder.Encode(buildings.Count, buffer, offset);
		foreach (Building building in buildings)
		{
			// The headquarters flag comes before each building so the load knows to make a
			// Headquarters and not a plain Building.
			offset = DataEncoder.Encode(building == headquarters, buffer, offset);
			offset = building.Serialise(buffer, offset);
		}
		// Writes two lists in a fixed order, completed advice first and then the current items'
		// types, each as a count followed by the type values as integers.
		foreach (IEnumerable<AdviceType> adviceTypes in new[] { completedAdviceHash, currentAdviceItems.Select(advice => advice.type) })
		{
			offset = DataEncoder.Encode(adviceTypes.Count(), buffer, offset);
			foreach (AdviceType adviceType in adviceTypes)
			{
				offset = DataEncoder.Encode((int)adviceType, buffer, offset);
			}
		}
		foreach (HashSet<int> ids in GetDiscoveredIdSets())
		{
			offset = DataEncoder.Encode(ids.Count, buffer, offset);
			foreach (int id in ids)
			{
				offset = DataEncoder.Encode(id, buffer, offset);
			}
		}
		// These counts are written with no count in front. The load reads one count per key of its
		// own dictionary, so the number of NaturalResourceID values must be the same when saving
		// and loading.
		foreach (int count in visibleNaturalResourceCount.Values)
		{
			offset = DataEncoder.Encode(count, buffer, offset);
		}
		return offset;
	}

	/// <summary>
	/// Reads back what Serialise wrote, in the same order. The vanquisher stays an id here until
	/// OnPostDeserialise resolves it.
	/// </summary>
	public int Deserialise(byte[] buffer, int offset)
	{
		// Allocating first gives fresh, fully keyed collections, so the reads below fill empty
		// sets and replace the zero counts.
		AllocateCollections();
		offset = DataEncoder.Decode(out gameId, buffer, offset);
		offset = DataEncoder.Decode(out uid, buffer, offset);
		offset = DataEncoder.Decode(out name, buffer, offset);
		offset = DataEncoder.Decode(out colourId, buffer, offset);
		offset = DataEncoder.Decode(out seed, buffer, offset);
		offset = DataEncoder.Decode(out gameplayState, buffer, offset);
		offset = DataEncoder.Decode(out ppVanquisherPlayerId, buffer, offset);
		offset = DataEncoder.Decode(out didConcede, buffer, offset);
		offset = DataEncoder.Decode(out gameCompleteData.hasWon, buffer, offset);
		offset = DataEncoder.Decode(out gameCompleteData.gameCompleteTick, buffer, offset);
		offset = DataEncoder.Decode(out colonyName, buffer, offset);
		float cash;
		offset = DataEncoder.Decode(out cash, buffer, offset);
		// The saved amount is put back through AddAmount on the cash data that AllocateCollections
		// has just made.
		cashMoneyData.AddAmount(cash);
		offset = DataEncoder.Decode(out traderData.traderReputation, buffer, offset);
		offset = DataEncoder.Decode(out traderData.currentAmount, buffer, offset);
		offset = DataEncoder.Decode(out militarySize, buffer, offset);
		int techCount;
		offset = DataEncoder.Decode(out techCount, buffer, offset);
		for (int i = 0; i < techCount; i++)
		{
			TechID techId;
			offset = DataEncoder.Decode(out techId, buffer, offset);
			researchedTechHash.Add(techId);
		}
		// The count variable is reused here for the research stats entries.
		offset = DataEncoder.Decode(out techCount, buffer, offset);
		for (int i = 0; i < techCount; i++)
		{
			var entry = new PlayerResearchStatsEntry();
			offset = DataEncoder.Decode(out entry.techId, buffer, offset);
			offset = DataEncoder.Decode(out entry.startResearchTick, buffer, offset);
			offset = DataEncoder.Decode(out entry.completeResearchTick, buffer, offset);
			researchStatEntries.Add(entry);
		}
		bool isAI;
		offset = DataEncoder.Decode(out isAI, buffer, offset);
		if (isAI)
		{
			// The computer mind is made before the buildings are read.
			CreateAI(null);
		}
		int count;
		offset = DataEncoder.Decode(out count, buffer, offset);
		for (int i = 0; i < count; i++)
		{
			bool isHeadquarters;
			offset = DataEncoder.Decode(out isHeadquarters, buffer, offset);
			// The assignment inside the conditional sets headquarters at the same moment the
			// flagged building is made, so the later check against headquarters in
			// OnPostDeserialise finds it.
			Building building = isHeadquarters ? headquarters = new Headquarters() : new Building();
			offset = building.Deserialise(buffer, offset);
			buildings.Add(building);
		}
		// Pass 0 reads completed advice into the hash. Pass 1 reads the current advice types and
		// hands each to UpdateAdvice, so the current items are rebuilt from their types.
		for (int list = 0; list < 2; list++)
		{
			offset = DataEncoder.Decode(out count, buffer, offset);
			for (int i = 0; i < count; i++)
			{
				int adviceType;
				offset = DataEncoder.Decode(out adviceType, buffer, offset);
				if (list == 0)
				{
					completedAdviceHash.Add((AdviceType)adviceType);
				}
				else
				{
					UpdateAdvice((AdviceType)adviceType);
				}
			}
		}
		// The sets come from the freshly allocated dictionaries, so ids are added to empty sets in
		// the order they were written.
		foreach (HashSet<int> ids in GetDiscoveredIdSets())
		{
			offset = DataEncoder.Decode(out count, buffer, offset);
			for (int i = 0; i < count; i++)
			{
				int id;
				offset = DataEncoder.Decode(out id, buffer, offset);
				ids.Add(id);
			}
		}
		// The keys are copied first because each value is replaced inside the loop.
		foreach (NaturalResourceID naturalResourceId in new List<NaturalResourceID>(visibleNaturalResourceCount.Keys))
		{
			offset = DataEncoder.Decode(out count, buffer, offset);
			visibleNaturalResourceCount[naturalResourceId] = count;
		}
		return offset;
	}
	#endregion
}

using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public partial class Game
{
	public enum MiscellaneousCategory
	{
		_NONE,
		TREES,
	}

	/// <summary>
	/// Debug counters that UnInit reports.
	/// </summary>
	public static HashSet<FloorIntVector2> debugCoordsHash = new HashSet<FloorIntVector2>(FloorIntVector2IDComparer.instance);
	public static int debugUnInitCount;

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Puts an entity on its layer (a fish among the layer's environment occupiers, anything else as
	/// its occupier) and in the game.
	/// </summary>
	public void AddEntityOnLayer(Entity entity, FloorTileLayer layer)
	{
		entity.occupierData.mainBaseLayer = layer;
		entity.occupierData.additionalBaseLayers.Add(layer);
		if (entity is WaterContent)
		{
			layer.environmentOccupiers.Add(entity);
		}
		else
		{
			layer.occupier = entity;
		}
		AddEntity(entity);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Puts an entity in the game, where it can be found by uid and by kind. A new entity gets the
	/// next uid; one read back from a save keeps its own.
	/// </summary>
	public void AddEntity(Entity entity)
	{
		if (entity.uid <= 0)
		{
			entity.uid = ++currentEntityUId;
		}
		entityDict[entity.uid] = entity;
		switch (entity)
		{
			case Building building:
				allLoadedBuildings.Add(building);
				break;
			case Flora flora:
				floras.Add(flora);
				List<Flora> sameFloras;
				if (!floraDict.TryGetValue(flora.typeId, out sameFloras))
				{
					sameFloras = floraDict[flora.typeId] = new List<Flora>();
				}
				sameFloras.Add(flora);
				break;
			case WaterContent waterContent:
				waterContents.Add(waterContent);
				break;
			case Boat boat:
				boats.Add(boat);
				break;
			case Flag flag:
				flags.Add(flag);
				break;
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Takes the entity out of the game; whoever shows it is told.
	/// </summary>
	public void DestroyEntity(Entity entity)
	{
		entityDict.Remove(entity.uid);
		entity.Destroy();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Stamps the command with the tick and the player who gave it, and runs it; a command that
	/// runs is kept in the record that saves and replays are made from.
	/// </summary>
	public bool RecordUserCommand(UserCommand userCommand, Player player = null)
	{
		userCommand.timestamp = gameTick;
		userCommand.playerId = player != null ? player.gameId : Player.NO_ONE;
		if (!userCommand.Process())
		{
			return false;
		}
		processedUserCommands.Add(userCommand);
		sinceLastLoadProcessedUserCommands.Add(userCommand);
		sinceLastAutoSaveProcessedUserCommands.Add(userCommand);
		player?.userCommands.Add(userCommand);
		return true;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// One step of the game: the commands recorded at the current tick, such as those of a replay,
	/// run, as they ran after its steps; then the tick advances and the players' periodic steps
	/// booked for it run. Each is timed in the frame record, which a tick slower than a frame at the
	/// tick rate writes to the log.
	/// </summary>
	public void ProcessTick()
	{
		if (gameTick >= gameTickLimit)
		{
			return;
		}
		frameRecord.startTime = UnityEngine.Time.realtimeSinceStartup;
		frameRecord.datas.Clear();
		List<UserCommand> userCommands;
		if (allUserCommandsTimestampDict.TryGetValue(gameTick, out userCommands))
		{
			allUserCommandsTimestampDict.Remove(gameTick);
			foreach (UserCommand userCommand in userCommands)
			{
				var data = new FrameRecordData { type = FrameRecordData.Type.USER_COMMAND, userCommand = userCommand, startTime = UnityEngine.Time.realtimeSinceStartup };
				if (userCommand.Process())
				{
					processedUserCommands.Add(userCommand);
				}
				data.Complete();
				frameRecord.datas.Add(data);
			}
		}
		gameTick++;
		frameRecord.gameTime = gameTick;
		List<PlayerActionTimestamp> playerActions;
		if (playerActionTimestampDict.TryGetValue(gameTick, out playerActions))
		{
			playerActionTimestampDict.Remove(gameTick);
			foreach (PlayerActionTimestamp playerAction in playerActions)
			{
				var data = new FrameRecordData { type = FrameRecordData.Type.PLAYER_ACTION, playerAction = playerAction.action, startTime = UnityEngine.Time.realtimeSinceStartup };
				playerAction.player.ProcessAction((int)playerAction.action);
				data.Complete();
				frameRecord.datas.Add(data);
				if (playerAction.interval > 0)
				{
					AddPlayerActionTimestamp(gameTick + playerAction.interval, playerAction);
				}
			}
		}
		frameRecord.totalTime = UnityEngine.Time.realtimeSinceStartup - frameRecord.startTime;
		if (frameRecord.totalTime > 1f / GameTimeExtensions.TICKS_PER_SECOND)
		{
			frameRecord.dirtyEntityCountDict = dirtyEntities.GroupBy(entity => entity.type).ToDictionary(group => group.Key, group => group.Count());
			frameRecord.Output();
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The game starts running: each player's periodic steps are booked, and a market game's items
	/// are made from the codex, as a save with an empty market is repaired.
	/// </summary>
	public void OnStart()
	{
		playerManager.players.ForEach(player => player.BookActions(this));
		if (isMarketEnabled && marketData.itemDict.Count == 0)
		{
			foreach (KeyValuePair<ItemID, MarketItemInfo> entry in codex.marketInfo.itemInfoDict)
			{
				var marketItemData = new MarketItemData();
				marketItemData.OnCreation(entry.Key, entry.Value);
				marketData.itemDict.Add(marketItemData.itemTypeId, marketItemData);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void AddPlayerActionTimestamp(int tick, PlayerActionTimestamp playerAction)
	{
		List<PlayerActionTimestamp> playerActions;
		if (!playerActionTimestampDict.TryGetValue(tick, out playerActions))
		{
			playerActions = playerActionTimestampDict[tick] = new List<PlayerActionTimestamp>();
		}
		playerActions.Add(playerAction);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Null when every mod of the save is on this machine; else the mods that are missing.
	/// </summary>
	public List<ModInstance> VerifyMods(List<ModInstance> saveModInstances)
	{
		List<ModInstance> missingMods = saveModInstances.FindAll(mod => ResourceSingleton<ModManager>.Instance.GetMod(mod.id) == null);
		return missingMods.Count > 0 ? missingMods : null;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Writes the game's state: its settings and flags, its tick, the players, the tiles each has
	/// scouted, the random map's settings, a multiplayer game's settings and the tutorial's segments
	/// with the one it is at.
	/// </summary>
	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(creationBundleVersion, buffer, offset);
		offset = DataEncoder.Encode(gameTick, buffer, offset);
		offset = DataEncoder.Encode(gameTickLimit, buffer, offset);
		offset = DataEncoder.Encode((byte)mode, buffer, offset);
		offset = DataEncoder.Encode(designMode, buffer, offset);
		offset = DataEncoder.Encode(networkMode, buffer, offset);
		foreach (bool flag in new[] { isSandbox, isTerritoryEnabled, isFogOfWar, isFreeConstruction, isFreeLandRoutes, isSpacePortsUnlimited, isMonumentUnlimited, isElevatedRailUnrestricted, isFreeResourceCreation, isMarketEnabled, isChallengeEnabled })
		{
			offset = DataEncoder.Encode(flag, buffer, offset);
		}
		offset = DataEncoder.Encode(activeFrontierId, buffer, offset);
		offset = DataEncoder.Encode(frontierScoreMode, buffer, offset);
		offset = DataEncoder.Encode(activeModIds, buffer, offset);
		offset = DataEncoder.Encode(publishedFileId, buffer, offset);
		offset = DataEncoder.Encode(currentEntityUId, buffer, offset);
		offset = SerialiseFloor(buffer, offset);
		offset = DataEncoder.EncodeExtList(victoryData.victoryConditions, buffer, offset);
		offset = DataEncoder.EncodeExtList(victoryData.victoryMeasurements, buffer, offset);
		offset = DataEncoder.Encode(victoryData.victoryMedalTimeBoundariesDict.Count, buffer, offset);
		foreach (KeyValuePair<VictoryMedalType, int> medalTime in victoryData.victoryMedalTimeBoundariesDict)
		{
			offset = DataEncoder.Encode(medalTime.Key, buffer, offset);
			offset = DataEncoder.Encode(medalTime.Value, buffer, offset);
		}
		offset = SerialiseMarket(buffer, offset);
		offset = DataEncoder.EncodeList(playerManager.players, buffer, offset);
		offset = DataEncoder.Encode(playerManager.teams.Count, buffer, offset);
		foreach (Team team in playerManager.teams)
		{
			offset = DataEncoder.Encode(team.players.Count, buffer, offset);
			foreach (Player player in team.players)
			{
				offset = DataEncoder.Encode(player.gameId, buffer, offset);
			}
		}
		foreach (FloorTile tile in floorData.tiles)
		{
			offset = DataEncoder.Encode(tile.scoutedPlayers.Count, buffer, offset);
			foreach (Player player in tile.scoutedPlayers)
			{
				offset = DataEncoder.Encode(player.gameId, buffer, offset);
			}
		}
		offset = DataEncoder.Encode(settings.seed, buffer, offset);
		offset = DataEncoder.Encode(JsonConvert.SerializeObject(mapGenerationSettings, ScenarioGame.jsonSettings), buffer, offset);
		offset = DataEncoder.Encode(multiplayerGameSettings != null, buffer, offset);
		if (multiplayerGameSettings != null)
		{
			offset = multiplayerGameSettings.Serialise(buffer, offset);
		}
		offset = DataEncoder.EncodeList(tutorialManager2 != null ? tutorialManager2.segments : new List<TutorialSegment>(), buffer, offset);
		return DataEncoder.Encode(tutorialManager2 != null ? tutorialManager2.currentSegmentIndex : -1, buffer, offset);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The floor: its size, then each tile's owner and layers, with each layer's type, fertility,
	/// heights and what the map put on it.
	/// </summary>
	int SerialiseFloor(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(floorData.width, buffer, offset);
		offset = DataEncoder.Encode(floorData.height, buffer, offset);
		foreach (FloorTile tile in floorData.tiles)
		{
			offset = DataEncoder.Encode(tile.owner != null ? tile.owner.gameId : Player.NO_ONE, buffer, offset);
			offset = DataEncoder.Encode(tile.layers.Count, buffer, offset);
			foreach (FloorTileLayer layer in tile.layers)
			{
				offset = DataEncoder.Encode(layer.type, buffer, offset);
				offset = DataEncoder.Encode(layer.isFertile, buffer, offset);
				offset = DataEncoder.EncodeFloorTileLayerHeights(layer.heights, buffer, offset);
				offset = SerialiseOccupiers(layer, buffer, offset);
			}
		}
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// What the map put on a layer: its flora or deposit and the fish in its water, each as its
	/// kind, uid and state. Buildings are written with their players.
	/// </summary>
	static int SerialiseOccupiers(FloorTileLayer layer, byte[] buffer, int offset)
	{
		var entities = new List<Entity>(layer.environmentOccupiers);
		if (layer.occupier is Flora || layer.occupier is NaturalResource)
		{
			entities.Add(layer.occupier);
		}
		offset = DataEncoder.Encode(entities.Count, buffer, offset);
		foreach (Entity entity in entities)
		{
			offset = DataEncoder.Encode(entity.type, buffer, offset);
			offset = DataEncoder.Encode(entity.uid, buffer, offset);
			switch (entity)
			{
				case Flora flora:
					offset = DataEncoder.Encode(flora.typeId, buffer, offset);
					offset = DataEncoder.Encode((byte)flora.state, buffer, offset);
					offset = DataEncoder.Encode(flora is Tree tree ? tree.growthProgress : 0f, buffer, offset);
					break;
				case NaturalResource naturalResource:
					offset = DataEncoder.Encode(naturalResource.typeId, buffer, offset);
					offset = DataEncoder.Encode(naturalResource.amount, buffer, offset);
					break;
				case WaterContent waterContent:
					offset = DataEncoder.Encode(waterContent.typeId, buffer, offset);
					offset = DataEncoder.Encode((byte)waterContent.state, buffer, offset);
					break;
			}
		}
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Puts each flora, deposit and fish back on the layer and in the game under its uid.
	/// </summary>
	int DeserialiseOccupiers(FloorTileLayer layer, byte[] buffer, int offset)
	{
		int count;
		offset = DataEncoder.Decode(out count, buffer, offset);
		for (int i = 0; i < count; i++)
		{
			EntityInfo.Type type;
			int uid;
			byte state;
			offset = DataEncoder.Decode(out type, buffer, offset);
			offset = DataEncoder.Decode(out uid, buffer, offset);
			Entity entity;
			if (type == EntityInfo.Type.FLORA)
			{
				FloraID floraId;
				float growthProgress;
				offset = DataEncoder.Decode(out floraId, buffer, offset);
				offset = DataEncoder.Decode(out state, buffer, offset);
				offset = DataEncoder.Decode(out growthProgress, buffer, offset);
				Flora flora = floraId == FloraID.Tree ? new Tree { growthProgress = growthProgress } : floraId == FloraID.Crashed_Colony_Ship ? new CrashedColonyShip { typeId = floraId } : new Flora { typeId = floraId };
				flora.state = (Environment.State)state;
				entity = flora;
			}
			else if (type == EntityInfo.Type.NATURAL_RESOURCE)
			{
				var naturalResource = new NaturalResource();
				offset = DataEncoder.Decode(out naturalResource.typeId, buffer, offset);
				offset = DataEncoder.Decode(out naturalResource.amount, buffer, offset);
				entity = naturalResource;
			}
			else
			{
				var waterContent = new WaterContent();
				offset = DataEncoder.Decode(out waterContent.typeId, buffer, offset);
				offset = DataEncoder.Decode(out state, buffer, offset);
				waterContent.state = (Environment.State)state;
				entity = waterContent;
			}
			entity.uid = uid;
			AddEntityOnLayer(entity, layer);
		}
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The owners are read as game ids, for when the players have been read. The fish and deposits
	/// are grouped again as a new floor's are.
	/// </summary>
	int DeserialiseFloor(byte[] buffer, int offset, out byte[] ownerIds)
	{
		floorData = new FloorData();
		offset = DataEncoder.Decode(out floorData.width, buffer, offset);
		offset = DataEncoder.Decode(out floorData.height, buffer, offset);
		floorData.tiles = new FloorTile[floorData.width * floorData.height];
		ownerIds = new byte[floorData.tiles.Length];
		for (int i = 0; i < floorData.tiles.Length; i++)
		{
			var tile = new FloorTile { coord = new FloorIntVector2(i % floorData.width, i / floorData.width) };
			offset = DataEncoder.Decode(out ownerIds[i], buffer, offset);
			int layerCount;
			offset = DataEncoder.Decode(out layerCount, buffer, offset);
			for (int l = 0; l < layerCount; l++)
			{
				var layer = new FloorTileLayer { parentTile = tile, coord = tile.coord, layerIndex = l };
				offset = DataEncoder.Decode(out layer.type, buffer, offset);
				offset = DataEncoder.Decode(out layer.isFertile, buffer, offset);
				offset = DataEncoder.DecodeFloorTileLayerHeightsUsingRef(ref layer.heights, buffer, offset);
				offset = DeserialiseOccupiers(layer, buffer, offset);
				tile.layers.Add(layer);
			}
			floorData.tiles[i] = tile;
		}
		OnProcessWaterContentGroups();
		ForceProcessNaturalGroups();
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The market: each item's availability and price, then the contracts, active and finished, each
	/// with what it shows: its title, rewards, completer and running costs.
	/// </summary>
	int SerialiseMarket(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(marketData.itemDict.Count, buffer, offset);
		foreach (MarketItemData item in marketData.itemDict.Values)
		{
			offset = DataEncoder.Encode(item.itemTypeId, buffer, offset);
			offset = DataEncoder.Encode(item.availabilityType, buffer, offset);
			offset = DataEncoder.Encode(item.currentPrice, buffer, offset);
		}
		foreach (List<MarketContract> contracts in new[] { marketData.activeContracts, marketData.finishedContracts })
		{
			offset = DataEncoder.Encode(contracts.Count, buffer, offset);
			foreach (MarketContract contract in contracts)
			{
				offset = DataEncoder.Encode(contract.uid, buffer, offset);
				offset = DataEncoder.Encode(contract.status, buffer, offset);
				offset = DataEncoder.Encode(contract.expirationTick, buffer, offset);
				offset = DataEncoder.Encode(contract.title, buffer, offset);
				offset = DataEncoder.Encode(contract.cashMoneyReward, buffer, offset);
				offset = DataEncoder.Encode(contract.reputationReward, buffer, offset);
				offset = DataEncoder.Encode(contract.completedPlayerId, buffer, offset);
				offset = DataEncoder.Encode(contract.runningCosts.Count, buffer, offset);
				foreach (RunningCost runningCost in contract.runningCosts)
				{
					offset = runningCost.cost.Serialise(buffer, offset);
					offset = DataEncoder.Encode(runningCost.amountNeeded, buffer, offset);
					offset = DataEncoder.Encode(runningCost.currentAmount, buffer, offset);
				}
			}
		}
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	int DeserialiseMarket(byte[] buffer, int offset)
	{
		marketData = new MarketData();
		int count;
		offset = DataEncoder.Decode(out count, buffer, offset);
		for (int i = 0; i < count; i++)
		{
			var item = new MarketItemData();
			offset = DataEncoder.Decode(out item.itemTypeId, buffer, offset);
			offset = DataEncoder.Decode(out item.availabilityType, buffer, offset);
			offset = DataEncoder.Decode(out item.currentPrice, buffer, offset);
			marketData.itemDict[item.itemTypeId] = item;
		}
		foreach (List<MarketContract> contracts in new[] { marketData.activeContracts, marketData.finishedContracts })
		{
			offset = DataEncoder.Decode(out count, buffer, offset);
			for (int i = 0; i < count; i++)
			{
				var contract = new MarketContract();
				offset = DataEncoder.Decode(out contract.uid, buffer, offset);
				offset = DataEncoder.Decode(out contract.status, buffer, offset);
				offset = DataEncoder.Decode(out contract.expirationTick, buffer, offset);
				offset = DataEncoder.Decode(out contract.title, buffer, offset);
				offset = DataEncoder.Decode(out contract.cashMoneyReward, buffer, offset);
				offset = DataEncoder.Decode(out contract.reputationReward, buffer, offset);
				offset = DataEncoder.Decode(out contract.completedPlayerId, buffer, offset);
				int costCount;
				offset = DataEncoder.Decode(out costCount, buffer, offset);
				for (int c = 0; c < costCount; c++)
				{
					var runningCost = new RunningCost { cost = new ItemStack() };
					offset = runningCost.cost.Deserialise(buffer, offset);
					offset = DataEncoder.Decode(out runningCost.amountNeeded, buffer, offset);
					offset = DataEncoder.Decode(out runningCost.currentAmount, buffer, offset);
					contract.runningCosts.Add(runningCost);
				}
				contracts.Add(contract);
			}
		}
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out creationBundleVersion, buffer, offset);
		offset = DataEncoder.Decode(out gameTick, buffer, offset);
		offset = DataEncoder.Decode(out gameTickLimit, buffer, offset);
		byte modeByte;
		offset = DataEncoder.Decode(out modeByte, buffer, offset);
		mode = (Mode)modeByte;
		offset = DataEncoder.Decode(out designMode, buffer, offset);
		offset = DataEncoder.Decode(out networkMode, buffer, offset);
		offset = DataEncoder.Decode(out isSandbox, buffer, offset);
		offset = DataEncoder.Decode(out isTerritoryEnabled, buffer, offset);
		offset = DataEncoder.Decode(out isFogOfWar, buffer, offset);
		offset = DataEncoder.Decode(out isFreeConstruction, buffer, offset);
		offset = DataEncoder.Decode(out isFreeLandRoutes, buffer, offset);
		offset = DataEncoder.Decode(out isSpacePortsUnlimited, buffer, offset);
		offset = DataEncoder.Decode(out isMonumentUnlimited, buffer, offset);
		offset = DataEncoder.Decode(out isElevatedRailUnrestricted, buffer, offset);
		offset = DataEncoder.Decode(out isFreeResourceCreation, buffer, offset);
		offset = DataEncoder.Decode(out isMarketEnabled, buffer, offset);
		offset = DataEncoder.Decode(out isChallengeEnabled, buffer, offset);
		offset = DataEncoder.Decode(out activeFrontierId, buffer, offset);
		offset = DataEncoder.Decode(out frontierScoreMode, buffer, offset);
		offset = DataEncoder.Decode(out activeModIds, buffer, offset);
		offset = DataEncoder.Decode(out publishedFileId, buffer, offset);
		offset = DataEncoder.Decode(out currentEntityUId, buffer, offset);
		byte[] ownerIds;
		offset = DeserialiseFloor(buffer, offset, out ownerIds);
		victoryData = new VictoryData();
		offset = DataEncoder.DecodeExtList(out victoryData.victoryConditions, buffer, offset);
		offset = DataEncoder.DecodeExtList(out victoryData.victoryMeasurements, buffer, offset);
		int medalCount;
		offset = DataEncoder.Decode(out medalCount, buffer, offset);
		for (int i = 0; i < medalCount; i++)
		{
			VictoryMedalType medal;
			int medalTick;
			offset = DataEncoder.Decode(out medal, buffer, offset);
			offset = DataEncoder.Decode(out medalTick, buffer, offset);
			victoryData.victoryMedalTimeBoundariesDict[medal] = medalTick;
		}
		offset = DeserialiseMarket(buffer, offset);
		List<Player> players;
		offset = DataEncoder.DecodeList(out players, buffer, offset);
		playerManager.players = players;
		for (int i = 0; i < ownerIds.Length; i++)
		{
			floorData.tiles[i].owner = playerManager.GetPlayerByGameId(ownerIds[i]);
		}
		int teamCount;
		offset = DataEncoder.Decode(out teamCount, buffer, offset);
		for (int i = 0; i < teamCount; i++)
		{
			var team = new Team();
			offset = DecodePlayers(team.players, buffer, offset);
			team.players.ForEach(player => player.team = team);
			playerManager.teams.Add(team);
		}
		foreach (FloorTile tile in floorData.tiles)
		{
			offset = DecodePlayers(tile.scoutedPlayers, buffer, offset);
		}
		settings = new GameSettings();
		offset = DataEncoder.Decode(out settings.seed, buffer, offset);
		string mapGenerationJson;
		offset = DataEncoder.Decode(out mapGenerationJson, buffer, offset);
		mapGenerationSettings = JsonConvert.DeserializeObject<MapGenerationSettings>(mapGenerationJson, ScenarioGame.jsonSettings);
		bool isHosted;
		offset = DataEncoder.Decode(out isHosted, buffer, offset);
		if (isHosted)
		{
			multiplayerGameSettings = new MultiplayerGameSettings();
			offset = multiplayerGameSettings.Deserialise(buffer, offset);
			victoryData.victoryConditionGroups = multiplayerGameSettings.victoryConditionGroups;
		}
		List<TutorialSegment> tutorialSegments;
		int tutorialSegmentIndex;
		offset = DataEncoder.DecodeList(out tutorialSegments, buffer, offset);
		offset = DataEncoder.Decode(out tutorialSegmentIndex, buffer, offset);
		tutorialManager2 = tutorialSegments.Count > 0 ? new TutorialManager2(tutorialSegments) { currentSegmentIndex = tutorialSegmentIndex } : null;
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Reads a count of players and their game ids into the list.
	/// </summary>
	int DecodePlayers(List<Player> players, byte[] buffer, int offset)
	{
		int count;
		offset = DataEncoder.Decode(out count, buffer, offset);
		for (int i = 0; i < count; i++)
		{
			byte gameId;
			offset = DataEncoder.Decode(out gameId, buffer, offset);
			players.Add(playerManager.GetPlayerByGameId(gameId));
		}
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Makes the codex the game plays by, with the game's active mods.
	/// </summary>
	public void GenerateLatestCodex(bool isLoading)
	{
		activeModInstances = activeModIds.Select(id => new ModInstance { id = id }).ToList();
		codex = new Codex();
		codex.Init();
		foreach (string id in activeModIds)
		{
			ModEntry modEntry = ResourceSingleton<ModManager>.Instance.GetMod(id, publishedFileId);
			if (modEntry != null) codex.ApplyMod(modEntry);
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// After reading a save, turns the ids it held back into the objects they name; each player
	/// gains its tiles again, as it counts what its land holds, with no alert again for the deposits
	/// it found before.
	/// </summary>
	public void OnPostDeserialise()
	{
		Player.me = playerManager.GetPlayerByGameId(0);
		foreach (Player player in playerManager.players)
		{
			player.OnPostDeserialise();
		}
		foreach (FloorTile tile in floorData.tiles)
		{
			tile.owner?.ProcessGainedTile(tile);
		}
		playerManager.players.ForEach(player => player.notifications2.ToList().ForEach(player.RemoveNotification));
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Once the floor exists: its land masses are the groups of land tiles that touch along a side.
	/// </summary>
	public void PostCreateTerrain()
	{
		floorData.landMasses.Clear();
		var visited = new HashSet<FloorIntVector2>(FloorIntVector2IDComparer.instance);
		foreach (FloorTile tile in floorData.tiles)
		{
			if (tile == null || !IsLand(tile) || !visited.Add(tile.coord))
			{
				continue;
			}
			var landMass = new LandMass();
			var open = new Stack<FloorIntVector2>();
			open.Push(tile.coord);
			while (open.Count > 0)
			{
				FloorIntVector2 coord = open.Pop();
				landMass.coords.Add(coord);
				for (int rotation = 0; rotation < 4; rotation++)
				{
					FloorIntVector2 step = FloorIntVector2.CreateFromRotationInt(rotation);
					FloorTile next = floorData.GetFloorTile(new FloorIntVector2(coord.x + step.x, coord.y + step.y));
					if (next != null && IsLand(next) && visited.Add(next.coord))
					{
						open.Push(next.coord);
					}
				}
			}
			floorData.landMasses.Add(landMass);
		}
	}

	static bool IsLand(FloorTile tile)
	{
		return tile.layers.Exists(layer => layer.type == FloorTileLayer.Type.LAND);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Groups the rock fish and lobsters into shoals: fish of one kind next to each other, side or
	/// corner, share a group. Other kinds stay single spots.
	/// </summary>
	public void OnProcessWaterContentGroups()
	{
		waterContentGroups.Clear();
		waterContentGroupDict.Clear();
		foreach (List<WaterContent> members in GroupTouching(waterContents.FindAll(fish => fish.typeId == WaterContentID.ROCK_FISH || fish.typeId == WaterContentID.LOBSTER), (a, b) => a.typeId == b.typeId))
		{
			var group = new WaterContentGroup { id = waterContentGroups.Count, waterContentTypeId = members[0].typeId, waterContents = members };
			members.ForEach(waterContent => waterContent.groupId = group.id);
			waterContentGroups.Add(group);
			waterContentGroupDict[group.id] = group;
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The items in groups of one kind whose members touch, side or corner, each group in the order
	/// it is found.
	/// </summary>
	static List<List<T>> GroupTouching<T>(List<T> items, System.Func<T, T, bool> isSameKind) where T : Entity
	{
		var groups = new List<List<T>>();
		var grouped = new HashSet<T>();
		foreach (T first in items)
		{
			if (!grouped.Add(first))
			{
				continue;
			}
			var group = new List<T>();
			var open = new Stack<T>();
			open.Push(first);
			while (open.Count > 0)
			{
				T item = open.Pop();
				group.Add(item);
				foreach (T other in items)
				{
					if (isSameKind(first, other) && FloorIntVector2.VeryCheapDistance(other.occupierData.mainBaseLayer.coord, item.occupierData.mainBaseLayer.coord) <= 1f && grouped.Add(other))
					{
						open.Push(other);
					}
				}
			}
			groups.Add(group);
		}
		return groups;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The entity with the uid, if it is a T; else null.
	/// </summary>
	public T GetEntityByUId<T>(int uid) where T : Entity
	{
		Entity entity;
		return entityDict.TryGetValue(uid, out entity) ? entity as T : null;
	}

	public bool TryGetFlorasById(FloraID floraId, out List<Flora> floras)
	{
		return floraDict.TryGetValue(floraId, out floras);
	}
}

/*
 * Tests of the player and game model: commands on terminals and boats, victory conditions, advice,
 * territory counts, player actions and tick intervals, transport links and computer players. Most
 * tests start from TestScene.NewGame, attach hand-made tiles, layers and entities, and call the
 * player's methods directly. Layer connects an occupier to its tile, and CountEmits counts one
 * named event while an action runs. Some tests then play a full game and check that the same steps
 * run on their own as ticks pass.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class J13_J23_GameModelTests
{
	/// <summary>
	/// Has no code of its own. It only gives Listen a component to hang the subscription on.
	/// </summary>
	class Listener : MonoBehaviour
	{
	}

	/// <summary>How many times the event is emitted while the action runs.</summary>
	static int CountEmits(string eventName, System.Action action)
	{
		int count = 0;
		// Each call uses a new object, so no count carries over from an earlier call.
		var listener = new GameObject(eventName).AddComponent<Listener>();
		listener.Listen(eventName, () => count++);
		action();
		// The listener is destroyed so it no longer counts events raised after this call.
		Object.Destroy(listener.gameObject);
		return count;
	}

	static FloorTileLayer Layer(FloorTile tile, FloorTileLayer.Type type, Entity occupier = null)
	{
		// The layer index is the tile's layer count before the add, so layers are numbered 0, 1, 2
		// in the order they are added.
		var layer = new FloorTileLayer { parentTile = tile, coord = tile.coord, layerIndex = tile.layers.Count, type = type, occupier = occupier };
		tile.layers.Add(layer);
		if (occupier != null)
		{
			// The occupier points back to this layer. If one occupier gets a second layer,
			// mainBaseLayer moves to the newer one.
			occupier.occupierData.mainBaseLayer = layer;
			occupier.occupierData.additionalBaseLayers.Add(layer);
		}
		return layer;
	}

	[Fact]
	public void J13_J14_AlliedTradeTerminalCommands_PutRuleAndOrder()
	{
		Player me = TestScene.NewGame();
		var terminal = new Building { alliedTradeTerminalData = new BuildingAlliedTradeTerminalData() };
		// Commands are only accepted for entities the game knows about, so the terminal is added
		// first.
		Game.instance.AddEntity(terminal);

		Assert.True(Game.instance.RecordUserCommand(new AddAlliedTradeTerminalContributionRuleUserCommand(terminal, 0, ItemID.IRON, 30), me));
		Assert.True(Game.instance.RecordUserCommand(new AddAlliedTradeTerminalWithdrawalOrderUserCommand(terminal, 0, ItemID.GOLD, 8), me));
		var rule = terminal.alliedTradeTerminalData.contributionRules.Single();
		Assert.Equal((ItemID.IRON, 30), (rule.itemTypeId, rule.amount));
		var order = terminal.alliedTradeTerminalData.withdrawalOrders.Single();
		Assert.Equal((ItemID.GOLD, 8), (order.itemTypeId, order.amount));
		// Every accepted command is also stored on the player that recorded it.
		Assert.Equal(2, me.userCommands.Count);
	}

	[Fact]
	public void J13_J14_TerminalCommands_RefuseGoneOrOtherBuilding()
	{
		Player me = TestScene.NewGame();
		// Never added to the game, so commands aimed at it are refused.
		var gone = new Building { uid = 99, alliedTradeTerminalData = new BuildingAlliedTradeTerminalData() };
		// Added to the game but has no terminal data, so terminal commands are refused.
		var other = new Building();
		Game.instance.AddEntity(other);

		Assert.False(Game.instance.RecordUserCommand(new AddAlliedTradeTerminalContributionRuleUserCommand(gone, 0, ItemID.IRON, 30), me));
		Assert.False(Game.instance.RecordUserCommand(new AddAlliedTradeTerminalWithdrawalOrderUserCommand(other, 0, ItemID.IRON, 30), me));
		// An entity the game does not know has no focus layer.
		Assert.Null(new AddAlliedTradeTerminalContributionRuleUserCommand(gone, 0, ItemID.IRON, 30).GetFocusLayer());
		// Refused commands are not stored.
		Assert.Empty(me.userCommands);
	}

	[Fact]
	public void J15_BoatTransportRule_OnStopOfThatBoatOnly()
	{
		Player me = TestScene.NewGame();
		var stopA = new VehicleStop { uid = 1 };
		var stopB = new VehicleStop { uid = 2 };
		var boat = new TransportBoat { vehicleStops = { stopA, stopB } };
		Game.instance.AddEntity(boat);
		int updates = 0;
		// Counts rule updates on the stop that receives the rules.
		stopB.onTransportRulesUpdated += stop => updates++;

		Assert.True(Game.instance.RecordUserCommand(new AddBoatTransportRuleUserCommand(boat, stopB, ItemID.COAL, TransportRuleType.WHITELIST_FULL), me));
		Assert.True(Game.instance.RecordUserCommand(new AddBoatTransportRuleUserCommand(boat, stopB, ItemID.STONE, TransportRuleType.BLACKLIST_EXCEPTSTORAGE), me));
		// Each rule type has its own list on the stop, and a rule goes only to the stop it names.
		Assert.Equal(new[] { ItemID.COAL }, stopB.allowedFullItemTypeIds);
		Assert.Equal(new[] { ItemID.STONE }, stopB.bannedExceptStorageItemTypeIds);
		// The boat's other stop is never touched, and its list stays null.
		Assert.Null(stopA.allowedFullItemTypeIds);
		Assert.Equal(2, updates);

		var elsewhere = new VehicleStop { uid = 3 };
		// A stop that is not on the boat, or a missing boat, is refused.
		Assert.False(Game.instance.RecordUserCommand(new AddBoatTransportRuleUserCommand(boat, elsewhere, ItemID.COAL, TransportRuleType.BLACKLIST_FULL), me));
		Assert.False(Game.instance.RecordUserCommand(new AddBoatTransportRuleUserCommand(null, stopA, ItemID.COAL, TransportRuleType.BLACKLIST_FULL), me));
		Assert.Empty(elsewhere.bannedFullItemTypeIds);
	}

	[Fact]
	public void J16_VictoryConditions_MetOnceStateMeetsThem()
	{
		// The map's two players, each in a team of its own.
		TestScene.Build();
		ScenarioGame scenario = ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B);
		// Each scenario player is moved into a team of its own, and the flat player list is
		// emptied.
		scenario.scenarioData.teams.AddRange(scenario.scenarioData.players.Select(player => new ScenarioTeam { players = { player } }));
		scenario.scenarioData.players.Clear();
		// A map row is replaced before play. The asserts below locate the rival headquarters and
		// the crashed ship on the map that results.
		scenario.terrainData.rows[4] = "~.....C.S.~~";
		CoreManager.instance.PlayScenario(scenario, ScenarioDifficulty.NORMAL, false, null, 0);
		Player me = Player.me;
		Player rival = Game.instance.playerManager.players[1];
		Team meTeam = me.team;
		Team rivalTeam = rival.team;
		Assert.Equal(new[] { meTeam, rivalTeam }, Game.instance.playerManager.teams);
		Assert.Equal(new[] { me }, meTeam.players);
		Assert.Equal(new[] { rival }, rivalTeam.players);
		Assert.Equal(new FloorIntVector2(8, 5), rival.headquarters.occupierData.mainBaseLayer.coord);

		// Needs two finished buildings of the type. Age._NONE makes the age irrelevant.
		var monuments = new ScenarioVictoryConstructBuildingsInfo { buildingTypeId = BuildingID.Monument_Small, buildingAge = Age._NONE, amount = 2, energyGenerationMultipler = 1.5f };
		var first = new Building { typeId = BuildingID.Monument_Small };
		// Still has construction data, so it does not count until that is cleared.
		var second = new Building { typeId = BuildingID.Monument_Small, constructionData = new BuildingConstructionData() };
		me.buildingsDict[BuildingID.Monument_Small].AddRange(new[] { first, second });
		Assert.False(monuments.HasMet(me));
		second.constructionData = null;
		Assert.True(monuments.HasMet(me));
		Assert.True(monuments.HasMet(meTeam));
		// The building that completes the condition is the second one in the list.
		Assert.Same(second, monuments.GetFinalEntity(me));
		Assert.Equal("Build 2 Small Monuments", monuments.GetDescription());
		var monumentsClone = (ScenarioVictoryConstructBuildingsInfo)monuments.Clone();
		Assert.Equal((monuments.buildingTypeId, monuments.amount, 1.5f), (monumentsClone.buildingTypeId, monumentsClone.amount, monumentsClone.energyGenerationMultipler));

		var cash = new ScenarioVictoryCashMoneyBalanceInfo { targetAmount = 500f };
		Assert.False(cash.HasMet(me));
		me.cashMoneyData.AddAmount(500f);
		// Met at exactly the target amount.
		Assert.True(cash.HasMet(me));
		Assert.Equal("Have $500 in cash", cash.GetDescription());
		Assert.IsType<ScenarioVictoryCashMoneyBalanceInfo>(cash.Clone());
		Assert.Equal(500f, ((ScenarioVictoryCashMoneyBalanceInfo)cash.Clone()).targetAmount);

		var domination = new ScenarioVictoryDominationInfo();
		Assert.False(domination.HasMet(me));
		Assert.False(domination.HasMet(meTeam));
		// Both the player and its team are marked defeated, since the condition is checked for
		// each.
		rival.gameplayState = Player.GameplayState.Defeated;
		rival.gameCompleteData.gameCompleteTick = 40;
		rivalTeam.gameplayState = Player.GameplayState.Defeated;
		Assert.True(domination.HasMet(me));
		Assert.True(domination.HasMet(meTeam));
		// The final entity of a domination win is the defeated rival's headquarters.
		Assert.Same(rival.headquarters, domination.GetFinalEntity(me));

		var boats = new ScenarioVictoryConstructBoatsInfo { boatTypeId = BoatID.Clipper, amount = 1 };
		Assert.False(boats.HasMet(me));
		var clipper = new Boat { typeId = BoatID.Clipper };
		me.boats.Add(clipper);
		Assert.True(boats.HasMet(me));
		Assert.Same(clipper, boats.GetFinalEntity(me));

		var storage = new ScenarioVictoryResourceStorageInfo { typeId = ScenarioVictoryID.Resource_Storage, itemTypeId = ItemID.STONE, amount = 50 };
		var store = new BuildingStorageData { building = new Building() };
		me.buildingStorageDatas.Add(store);
		// One below the target fails, and exactly 50 meets it.
		store.storedItemAmountDict[ItemID.STONE] = 49;
		Assert.False(storage.HasMet(me));
		store.storedItemAmountDict[ItemID.STONE] = 50;
		Assert.True(storage.HasMet(me));
		Assert.Same(store.building, storage.GetFinalEntity(me));
		Assert.Equal("Store 50 Stone", storage.GetDescription());

		var tech = new ScenarioVictoryResearchedTechInfo { typeId = ScenarioVictoryID.Researched_Tech, techId = TechID.MINING_1 };
		Assert.False(tech.HasMet(me));
		me.researchedTechHash.Add(TechID.MINING_1);
		Assert.True(tech.HasMet(me));
		Assert.Equal("Research Mining", tech.GetDescription());

		var reputation = new ScenarioVictoryTraderReputationInfo { traderReputation = (TraderReputation)2 };
		// The condition holds when the player's reputation value is above the target and fails
		// when it is below.
		me.traderData.traderReputation = (TraderReputation)1;
		Assert.False(reputation.HasMet(me));
		me.traderData.traderReputation = (TraderReputation)3;
		Assert.True(reputation.HasMet(me));

		// The map's crashed ship stands on the land the colony holds from its start.
		var recover = new ScenarioVictoryRecoverCrashedColonyShipInfo();
		// The ship is on land the colony holds from the start, so only the first player can
		// recover it.
		Assert.False(recover.HasMet(rival));
		Assert.True(recover.HasMet(me));
		Assert.Equal(new FloorIntVector2(6, 4), recover.GetFinalEntity(me).occupierData.mainBaseLayer.coord);

		// A second way to reach the same ship: holding one crashed-ship flora entity in the
		// player's territory.
		var hold = new ScenarioVictoryHoldEntityInTerritoryInfo { entityType = EntityInfo.Type.FLORA, entityTypeId = (int)FloraID.Crashed_Colony_Ship, amount = 1 };
		Assert.False(hold.HasMet(rival));
		Assert.True(hold.HasMet(me));
		Assert.Same(recover.GetFinalEntity(me), hold.GetFinalEntity(me));

		var contracts = new ScenarioVictoryFulfilMarketContractsInfo { itemStacks = { new ItemStack(ItemID.IRON, 10) } };
		Assert.False(contracts.HasMet(me));
		// Met once the item supplied to trade terminals reaches the stack's amount.
		me.tradeTerminalItemSuppliedDict[ItemID.IRON] = 10;
		Assert.True(contracts.HasMet(me));
	}

	[Fact]
	public void J17_CheckAdvice_AddsAndRetiresHint()
	{
		Player me = TestScene.NewGame();
		int check = (int)Player.Action.Check_Advice;
		// The first check adds no hint.
		me.ProcessAction(check);
		Assert.Empty(me.currentAdviceItems);
		// The next hint in turn is the tree count, and the colony has no trees.
		Assert.Equal(1, CountEmits("meAdviceChanged", () => me.ProcessAction(check)));
		Assert.Equal(AdviceType.TREE_COUNT, me.currentAdviceItems.Single().type);

		me.availableTreeCount = 12;
		// One check per advice type lets the rotation come back to the tree hint, which is retired
		// now that trees exist.
		int count = System.Enum.GetValues(typeof(AdviceType)).Length;
		Assert.True(CountEmits("meAdviceChanged", () =>
		{
			for (int i = 0; i < count; i++) me.ProcessAction(check);
		}) >= 1);
		Assert.DoesNotContain(me.currentAdviceItems, item => item.type == AdviceType.TREE_COUNT);

		// A computer player's hints are its own: no "me" event.
		Player computer = TestScene.NewPlayer(1, "Computer");
		// Advice for a computer player never raises the event meant for the local player.
		Assert.Equal(0, CountEmits("meAdviceChanged", () =>
		{
			computer.ProcessAction(check);
			computer.ProcessAction(check);
		}));
		Assert.Single(computer.currentAdviceItems);
	}

	[Fact]
	public void J18_RegisterSeenMap_SetsFlagAndSavesOnce()
	{
		Player me = TestScene.NewGame();
		string file = Path.Combine(TestScene.DataPath, "user.json");
		// Deleted so the test can see whether the call writes the file.
		File.Delete(file);
		ProjectRomeUser.me.hasCheckedMap = false;

		me.RegisterSeenMap();
		Assert.True(ProjectRomeUser.me.hasCheckedMap);
		Assert.Contains("\"hasCheckedMap\": true", File.ReadAllText(file));

		File.Delete(file);
		// With the flag already set, a second call does not write the file again.
		me.RegisterSeenMap();
		Assert.False(File.Exists(file));
	}

	[Fact]
	public void J19_ProcessAction_EachIdReachesItsStep()
	{
		TestScene.Build();
		Player me = TestScene.NewGame();
		var tile = new FloorTile { coord = new FloorIntVector2(2, 2) };
		var mine = new MountainNaturalResourceMine { naturalResourceTypeId = NaturalResourceID.COAL };
		Game.instance.AddEntity(mine);
		// The mine's tile is gained below, so it becomes one of the player's available mines.
		Layer(tile, FloorTileLayer.Type.LAND, mine);
		var worker = new Unit { isSleeping = true };
		// A single workshop at productivity 0.5, with one sleeping worker for the export recheck
		// to wake.
		var workshop = new Building { productionData = new BuildingProductionData { productivity = 0.5f }, workerUnits = { worker } };
		me.buildings.Add(workshop);
		me.CreateAI(null);
		me.ProcessGainedTile(tile);
		// The game is at tick 1000 and the contract expires at tick 10, so the contract check must
		// expire it.
		Game.instance.marketData.activeContracts.Add(new MarketContract { expirationTick = 10 });
		// The player already has this tech, so the victory recheck completes the game.
		Game.instance.victoryData.victoryConditions.Add(new ScenarioVictoryResearchedTechInfo { techId = TechID.MINING_1 });
		me.researchedTechHash.Add(TechID.MINING_1);
		me.cashMoneyData.AddAmount(75f);
		me.itemQuantityDict[ItemID.STONE] = 6;
		me.itemQuantityChangeDict[ItemID.STONE] = 4;
		Game.instance.gameTick = 1000;

		// Every action id must be handled and report success.
		void Run(Player.Action action) => Assert.True(me.ProcessAction((int)action));

		Run(Player.Action.AI2_Process_Job);
		Assert.Empty(me.ai2.jobs);
		Run(Player.Action.Process_Item_History);
		// Records the current quantity of 6 as one day's entry.
		Assert.Equal(new[] { 6 }, me.itemQuantityDayHistoryDict[ItemID.STONE]);
		Assert.Single(me.notifications2);
		Run(Player.Action.Check_Notification_Expirations);
		Assert.Empty(me.notifications2);
		Run(Player.Action.Recheck_Item_Exports);
		Assert.False(worker.isSleeping);
		Run(Player.Action.Calculate_Global_Productivity);
		// The average of one workshop at 0.5.
		Assert.Equal(0.5f, me.globalProductivity);
		Run(Player.Action.Process_Cash_Money_Records);
		Assert.Equal(new[] { 75f }, me.cashMoneyData.amountRecords);
		// A building with no flags gets the unconnected-building hint.
		workshop.flagCount = 0;
		Run(Player.Action.Check_Advice);
		Assert.Equal(AdviceType.BUILDING_UNCONNECTED, me.currentAdviceItems.Single().type);
		Run(Player.Action.Process_Item_Rates_History);
		Assert.Equal(new[] { 4f }, me.itemCurrentProductionRateDayHistoryDict[ItemID.STONE]);
		// The change of 4 is stored in the rate history, and the running change is reset to 0.
		Assert.Equal(0, me.itemQuantityChangeDict[ItemID.STONE]);
		Run(Player.Action.Check_Market_Contracts);
		Assert.Equal(MarketContract.Status.EXPIRED, Game.instance.marketData.finishedContracts.Single().status);
		Run(Player.Action.Recheck_Victory_Conditions);
		Assert.Equal((true, 1000), (me.gameCompleteData.hasWon, me.gameCompleteData.gameCompleteTick));
		Run(Player.Action.Game_Time_Up);
		// After the win, the time-up step leaves the player Playing and keeps the tick of the win.
		Assert.Equal((Player.GameplayState.Playing, 1000), (me.gameplayState, me.gameCompleteData.gameCompleteTick));
	}

	[Fact]
	public void J19_PlayedGame_RunsStepsByTheirIntervalsUntilWonOrTimeUp()
	{
		Player me = TestScene.PlayGame();
		void Ticks(int count)
		{
			for (int i = 0; i < count; i++) Game.instance.ProcessTick();
		}
		// Through tick 1799 neither record exists yet, but advice has already been given.
		Ticks(1799);
		Assert.Empty(me.cashMoneyData.amountRecords);
		Assert.Empty(me.globalProductivityHistory);
		Assert.NotEmpty(me.currentAdviceItems);
		// Tick 1800 writes the first cash record.
		Ticks(1);
		Assert.Single(me.cashMoneyData.amountRecords);
		Ticks(1799);
		Assert.Empty(me.itemQuantityDayHistoryDict[ItemID.STONE]);
		// Tick 3600 writes the first day entry of the item history.
		Ticks(1);
		Assert.Single(me.itemQuantityDayHistoryDict[ItemID.STONE]);
		Assert.False(me.gameCompleteData.hasWon);

		// The colony has its monument: the next check completes the game at its tick.
		me.buildingsDict[BuildingID.Monument_Small].Add(new Building { typeId = BuildingID.Monument_Small });
		// The monument is found by the next victory check within these 60 ticks, and the game
		// completes at 3660.
		Ticks(60);
		Assert.Equal((true, 3660), (me.gameCompleteData.hasWon, me.gameCompleteData.gameCompleteTick));

		CoreManager.instance.PlayRandomGame(new MapGenerationSettings { seed = 5, tickLimit = 50 }, null, false, null);
		Ticks(60);
		// The game stops at the tick limit of 50, even though 60 ticks were requested, and the
		// player is defeated at that tick.
		Assert.Equal((50, Player.GameplayState.Defeated, 50), (Game.instance.gameTick, Player.me.gameplayState, Player.me.gameCompleteData.gameCompleteTick));
	}

	[Fact]
	public void J20_TerritoryGainedAndLost_CountsAndGroups()
	{
		TestScene.Build();
		Player me = TestScene.NewGame();
		var tile = new FloorTile { coord = new FloorIntVector2(4, 5) };
		// The layers added in turn: a fertile layer, a grown tree, 30 stone in group 7, an iron
		// mine, water holding fish, and the crashed ship.
		Layer(tile, FloorTileLayer.Type.LAND).isFertile = true;
		Layer(tile, FloorTileLayer.Type.LAND, new Tree { state = Environment.State.GROWN });
		var stone = new NaturalResource { typeId = NaturalResourceID.STONE, amount = 30, groupId = 7 };
		Game.instance.naturalResourceGroupDict[7] = new NaturalResourceGroup { id = 7 };
		Layer(tile, FloorTileLayer.Type.LAND, stone);
		var mine = new MountainNaturalResourceMine { naturalResourceTypeId = NaturalResourceID.IRON_ORE };
		Layer(tile, FloorTileLayer.Type.LAND, mine);
		var fish = new WaterContent();
		Layer(tile, FloorTileLayer.Type.WATER).environmentOccupiers.Add(fish);
		var ship = new CrashedColonyShip();
		Layer(tile, FloorTileLayer.Type.LAND, ship);

		me.ProcessGainedTile(tile);
		// Each kind of content is counted once for the one tile.
		Assert.Equal((1, 1, 1), (me.availableFertileLayersCount, me.availableTreeCount, me.availableGrownTreeCount));
		Assert.Equal(30, me.availableNaturalResourceCount[NaturalResourceID.STONE]);
		Assert.Equal(new[] { 7 }, me.availableNaturalResourceGroupIdsHashDict[NaturalResourceID.STONE]);
		Assert.Equal(new[] { mine }, me.availableMountainNaturalResourceMinesDict[NaturalResourceID.IRON_ORE]);
		Assert.Equal(new[] { fish }, me.availableFish);
		Assert.Same(me, ship.recoveringPlayer);
		// Gaining this tile creates three notifications.
		Assert.Equal(3, me.notifications2.Count);
		Assert.Equal(new[] { tile.coord }, me.ccOwnedTileCoords);

		// Losing the tile takes back every count that gaining it added.
		me.ProcessLostTile(tile);
		Assert.Equal((0, 0, 0), (me.availableFertileLayersCount, me.availableTreeCount, me.availableGrownTreeCount));
		Assert.Equal(0, me.availableNaturalResourceCount[NaturalResourceID.STONE]);
		Assert.Empty(me.availableMountainNaturalResourceMinesDict[NaturalResourceID.IRON_ORE]);
		Assert.Empty(me.availableFish);
		Assert.Empty(me.ccOwnedTileCoords);
	}

	[Fact]
	public void J21_Trees_CountsAlertAndEvent()
	{
		TestScene.Build();
		Player me = TestScene.NewGame();
		var alert = GameUI.instance.notificationsPanelUI;
		var tile = new FloorTile { owner = me };
		var trees = Enumerable.Range(0, 11).Select(i => new Tree()).ToList();
		foreach (Tree tree in trees)
		{
			Layer(tile, FloorTileLayer.Type.LAND, tree);
			// Each tree is counted both as available and as planted.
			me.OnTreePlanted(tree);
		}
		Assert.Equal((11, 11), (me.availableTreeCount, me.treesPlantedCount));
		// With 11 trees the tree alert stays hidden.
		Assert.False(alert.treeAlertGrp.activeSelf);

		// Chopping raises the count event once and brings the count down to 10, which shows the
		// alert with the new count.
		Assert.Equal(1, CountEmits("meTreeCountChanged", () => me.OnTreeChopped(trees[0])));
		Assert.Equal(10, me.availableTreeCount);
		Assert.True(alert.treeAlertGrp.activeSelf);
		Assert.Equal("10", alert.treeAlertLbl.text);

		Assert.Equal(1, CountEmits("meTreeCountChanged", () => me.OnTreeGrown(trees[1])));
		Assert.Equal(0, me.availableGrownTreeCount);

		me.availableNaturalResourceCount[NaturalResourceID.STONE] = 25;
		me.visibleNaturalResourceCount[NaturalResourceID.STONE] = 25;
		// Harvesting 40 from 25 brings both counts to 0, not below, and shows the stone alert.
		me.OnHarvestNaturalResourceCount(NaturalResourceID.STONE, 40);
		Assert.Equal((0, 0), (me.availableNaturalResourceCount[NaturalResourceID.STONE], me.visibleNaturalResourceCount[NaturalResourceID.STONE]));
		Assert.True(alert.stoneAlertGrp.activeSelf);

		// A played game: the panel shows, counting the trees of the land held from the start.
		Player player = TestScene.PlayGame();
		alert = GameUI.instance.notificationsPanelUI;
		FloorTile[] held = Game.instance.floorData.tiles.Where(tile => tile.owner == player).ToArray();
		// The owned-coordinate list matches the number of tiles the player owns at the start.
		Assert.Equal(held.Length, player.ccOwnedTileCoords.Count);
		Assert.True(alert.gameObject.activeInHierarchy);
		Assert.True(alert.treeAlertGrp.activeSelf);
		// The label counts the owned tiles whose first layer holds a tree.
		Assert.Equal(held.Count(tile => tile.layers[0].occupier is Tree).ToString(), alert.treeAlertLbl.text);
		Assert.False(alert.stoneAlertGrp.activeSelf);
	}

	[Fact]
	public void J22_TransportLinksAndSignalBlocks()
	{
		Player me = TestScene.NewGame();
		var start = new Flag();
		var end = new Flag();
		var road = new LandRoute();
		var first = new RoadConnection { start = start, end = end, road = road };
		var second = new RoadConnection { start = end, end = start, road = road };
		me.OnCreateTransportConnection(first);
		me.OnCreateTransportConnection(second);

		// Connection uids start at 1 and follow the order of creation. A uid that was never given
		// out finds nothing.
		Assert.Equal((1, 2), (first.uid, second.uid));
		Assert.Same(first, me.GetTransportConnection(1));
		Assert.Null(me.GetTransportConnection(3));
		// Each connection is listed as outgoing from its start flag and as incoming at its end
		// flag.
		Assert.Equal(new TransportConnection[] { first, second }, start.outgoingTransportConnections.Concat(end.outgoingTransportConnections));
		Assert.Equal(new[] { first }, end.incomingTransportConnections);
		// After both connections, the road maps the first flag to the second connection.
		Assert.Same(second, road.flagTransportConnectionDict[start]);

		var port = new Building();
		var otherPort = new Building();
		var stop = new VehicleStop();
		var sea = new SeaConnection { startPort = port, endPort = otherPort, vehicleStop = stop };
		me.OnCreateTransportConnection(sea);
		// A sea connection is outgoing from both its start port and its vehicle stop.
		Assert.Equal(new[] { sea }, port.outgoingTransportConnections);
		Assert.Equal(new[] { sea }, stop.outgoingTransportConnections);

		var blockA = me.CreateTrainSignalBlock();
		var blockB = me.CreateTrainSignalBlock();
		// Signal-block uids go up by one for each block.
		Assert.Equal(blockA.uid + 1, blockB.uid);
		Assert.Same(blockB, me.GetTrainSignalBlock(blockB.uid));
		me.RemoveTrainSignalBlock(blockA);
		// A removed block can no longer be looked up by its uid.
		Assert.Null(me.GetTrainSignalBlock(blockA.uid));
	}

	[Fact]
	public void J23_ComputerPlayers()
	{
		Player me = TestScene.NewGame();
		Player computer = TestScene.NewPlayer(1, "Computer");
		computer.CreateAI(null);
		AI2LogicData mind = computer.ai2;
		// A second CreateAI call keeps the existing AI instead of replacing it.
		computer.CreateAI(null);
		Assert.Same(mind, computer.ai2);
		Assert.Same(computer, mind.player);
		// A player with an AI is a computer player and not the local one. The local player has no
		// AI.
		Assert.True(computer.IsAI());
		Assert.False(computer.IsMe());
		Assert.True(me.IsMe());
		Assert.False(me.IsAI());
	}
}

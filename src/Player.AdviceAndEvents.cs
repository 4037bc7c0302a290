/*
 * Keeps a player's advice hints up to date and maintains the counters those hints read. It also
 * handles tile, tree and natural-resource events, train signal blocks, transport connections and
 * numbered actions. CheckAdvice tests one AdviceType against counters and building dictionaries,
 * then calls UpdateAdvice to show a hint or RemoveAdvice to hide it. Shown hints live in both
 * currentAdviceItemsDict and currentAdviceItems, and finished ones in completedAdviceHash. Tile
 * gain or loss and tree or harvest events adjust counters such as availableTreeCount and
 * availableNaturalResourceCount, which later advice checks read. New transport connections get an
 * incrementing uid and are wired to their flags, buildings, roads or vehicle stops before being
 * stored for lookup by uid.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that represents a single player in the game.
/// </summary>
public partial class Player : ISerialisable
{
    /// <summary>
    /// Checks the conditions required to show advice to the player
    /// </summary>
    private void CheckAdvice(AdviceType adviceType)
    {
        // Completed advice is never re-evaluated. This early return also stops every chained
        // CheckAdvice call below once its target is finished. No chain leads back to an earlier
        // type, so the recursion cannot loop.
        if (completedAdviceHash.Contains(adviceType))
        {
            return;
        }

        switch (adviceType)
        {
            case AdviceType.BUILDING_UNCONNECTED:
                // The list is rebuilt on every call, so the advice only reflects buildings found
                // in the batch scanned by this call.
                unconnectedBuildings.Clear();
                // -1 means the previous sweep reached the start of the list, so a new sweep begins
                // at the end.
                if (unconnectedBuildingIndex == -1)
                {
                    unconnectedBuildingIndex = buildings.Count;
                }
                // Clamps the cursor when buildings were removed since the last call, so indexing
                // stays in range.
                if (unconnectedBuildingIndex > buildings.Count)
                {
                    unconnectedBuildingIndex = buildings.Count;
                }
                // At most 20 buildings are examined per call, walking backwards. Example with 45
                // buildings: call one checks 44 down to 25, leaving the cursor at 25, because the
                // short-circuit skips its decrement once the budget hits 0. Call two checks 24 to
                // 5. Call three checks 4 to 0, and the final failed test drops the cursor to -1,
                // so the next call restarts at 45.
                int maxProcessCount = 20;
                while (maxProcessCount-- > 0
                       && unconnectedBuildingIndex-- > 0)
                {
                    // A building with no flags counts as unconnected.
                    if (buildings[unconnectedBuildingIndex].flagCount == 0)
                    {
                        unconnectedBuildings.Add(buildings[unconnectedBuildingIndex]);
                    }
                }
                if (unconnectedBuildings.Count > 0)
                {
                    UpdateAdvice(adviceType, unconnectedBuildings);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.TREE_COUNT:
                // The available tree count is passed as targetCount so the advice can show the
                // number. At exactly 10 trees this advice is removed, while
                // ProcessAvailableTreesAlert still shows its alert, since that uses <= 10.
                if (availableTreeCount < 10)
                {
                    UpdateAdvice(adviceType, null, availableTreeCount);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.NO_LUMBERJACK:
                if (buildingsDict[BuildingID.Lumberjack_Hut].Count == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.NO_WATCHTOWER:
                // If the player's building dictionary has no Watchtower key, this advice is
                // removed rather than shown.
                if (buildingsDict.ContainsKey(BuildingID.Watchtower)
                    && buildingsDict[BuildingID.Watchtower].Count == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.NO_WORKSHOP:
                if (buildingCountDict[BuildingID.Workshop] == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                // Runs whether or not a workshop exists, so the research hint is re-evaluated each
                // time the workshop count is checked.
                CheckAdvice(AdviceType.RESEARCH_CONSTRUCTION_1);
                break;

            case AdviceType.RESEARCH_CONSTRUCTION_1:
                if(HasCompletedAdvice(adviceType))
                {
                    break;
                }
                // Shown only while a workshop exists and medieval construction is unresearched.
                // Otherwise, with no workshop or with the tech researched, the upgrade hints are
                // evaluated and this advice is marked complete.
                if (buildingCountDict[BuildingID.Workshop] > 0
                    && !HasResearchedTech(TechID.CONSTRUCTION_MEDIEVAL))
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    CheckAdvice(AdviceType.UPGRADE_RESIDENCE);
                    CheckAdvice(AdviceType.UPGRADE_WORKSHOP);
                    RemoveAdvice(adviceType, true);
                }
                break;

            case AdviceType.RESEARCH_MINING_1:
                if(HasCompletedAdvice(adviceType))
                {
                    break;
                }
                if (buildingCountDict[BuildingID.Workshop] > 0 
                    && !HasResearchedTech(TechID.MINING_1))
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType, true);
                }
                break;

            case AdviceType.UPGRADE_RESIDENCE:
                if(HasCompletedAdvice(adviceType)
                   || !HasResearchedTech(TechID.CONSTRUCTION_MEDIEVAL))
                {
                    break;
                }
                // A level-2 residence finishes this hint and starts the energy hint, continuing
                // the upgrade sequence.
                if (ageBuildingCountDict[Age.LEVEL_2][BuildingID.Residence] > 0)
                {
                    UpdateAdvice(AdviceType.GENERATE_ENERGY_L2);
                    RemoveAdvice(adviceType, true);
                }
                else
                {
                    UpdateAdvice(adviceType);
                }
                break;

            case AdviceType.UPGRADE_WORKSHOP:
                // Skipped until medieval construction is researched, and never shown in
                // SCENARIO_B.
                if(HasCompletedAdvice(adviceType)
                   || !HasResearchedTech(TechID.CONSTRUCTION_MEDIEVAL)
                   || Game.instance.scenarioData.scenarioId == ScenarioID.SCENARIO_B)
                {
                    break;
                }
                if (ageBuildingCountDict[Age.LEVEL_2][BuildingID.Workshop] > 0)
                {
                    RemoveAdvice(adviceType, true);
                }
                else
                {
                    UpdateAdvice(adviceType);
                }
                break;

            case AdviceType.GENERATE_ENERGY_L2:
                // Only relevant once a level-2 residence exists.
                if(HasCompletedAdvice(adviceType) || ageBuildingCountDict[Age.LEVEL_2][BuildingID.Residence] <= 0)
                {
                    break;
                }
                if (HasProducedItem(ItemID.ENERGY_L2))
                {
                    // UpdateAdvice is called directly, so the tech and scenario tests of the
                    // UPGRADE_WORKSHOP case are not applied on this path.
                    UpdateAdvice(AdviceType.UPGRADE_WORKSHOP);
                    RemoveAdvice(adviceType, true);
                }
                else
                {
                    UpdateAdvice(adviceType);
                }
                break;

            case AdviceType.GENERATE_IRON:
                // Waits until iron ore or coal has been produced at least once, and completes once
                // iron itself has been produced.
                if(HasCompletedAdvice(adviceType) || (!HasProducedItem(ItemID.IRON_ORE) && !HasProducedItem(ItemID.COAL)))
                {
                    break;
                }
                if (HasProducedItem(ItemID.IRON))
                {
                    RemoveAdvice(adviceType, true);
                }
                else
                {
                    UpdateAdvice(adviceType);
                }
                break;

            case AdviceType.NO_RESIDENCES:
                // Once residences exist, the well hint takes over.
                if (buildingCountDict[BuildingID.Residence] == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    CheckAdvice(AdviceType.NO_WELL);
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.FORESTRY_NO_TILES:
                // A forestry whose priority layer list is empty is collected as inactive, and the
                // whole list is handed to the advice.
                inactiveForestries.Clear();
                int forestryCount = buildingsDict[BuildingID.Forestry].Count;
                while (forestryCount-- > 0)
                {
                    if(buildingsDict[BuildingID.Forestry][forestryCount].priorityLayersData.GetLayers().Count == 0)
                    {
                        inactiveForestries.Add(buildingsDict[BuildingID.Forestry][forestryCount]);
                    }
                }
                if (inactiveForestries.Count > 0)
                {
                    UpdateAdvice(adviceType, inactiveForestries);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.FIND_COAL:
                // Shown only when no coal was ever produced, no coal is counted on owned tiles and
                // no coal mountain mine is available. These indexers assume the COAL keys exist.
                if (!HasProducedItem(ItemID.COAL)
                    && availableNaturalResourceCount[NaturalResourceID.COAL] == 0
                    && availableMountainNaturalResourceMinesDict[NaturalResourceID.COAL].Count == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    // Once coal is found or produced, the mining hint and the mining research hint
                    // are evaluated in that order.
                    CheckAdvice(AdviceType.MINE_COAL);
                    RemoveAdvice(adviceType);
                    CheckAdvice(AdviceType.RESEARCH_MINING_1);
                }
                break;

            case AdviceType.CREATE_FUEL:
                if (!HasProducedItem(ItemID.CHARCOAL) && !HasProducedItem(ItemID.COAL))
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.FIND_IRON_ORE:
                // TryGetValue keeps a missing IRON_ORE key from throwing. A missing key makes the
                // condition false, so the else branch runs as if ore were present.
                if (!HasProducedItem(ItemID.IRON_ORE)
                    && availableNaturalResourceCount.TryGetValue(NaturalResourceID.IRON_ORE, out int ironOres)
                    && ironOres == 0
                    && availableMountainNaturalResourceMinesDict.TryGetValue(NaturalResourceID.IRON_ORE, out List<MountainNaturalResourceMine> availableIronOres)
                    && availableIronOres.Count == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    CheckAdvice(AdviceType.MINE_IRON_ORE);
                    RemoveAdvice(adviceType);
                    CheckAdvice(AdviceType.RESEARCH_MINING_1);
                }
                break;

            case AdviceType.MINE_COAL:
                if (!HasProducedItem(ItemID.COAL)
                    && HasResearchedTech(TechID.MINING_1))
                {
                    // With the tech researched and no coal produced yet, the hint shows only while
                    // some coal source is reachable on a tile or in a mountain mine.
                    if (availableNaturalResourceCount[NaturalResourceID.COAL] > 0
                        || availableMountainNaturalResourceMinesDict[NaturalResourceID.COAL].Count > 0)
                    {
                        UpdateAdvice(adviceType);
                    }
                    else
                    {
                        RemoveAdvice(adviceType);
                    }
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.MINE_IRON_ORE:
                if (!HasProducedItem(ItemID.IRON_ORE)
                    && HasResearchedTech(TechID.MINING_1))
                {
                    // Either a positive surface ore count or a non-empty mountain mine list keeps
                    // the hint. A missing key counts as neither.
                    if ((availableNaturalResourceCount.TryGetValue(NaturalResourceID.IRON_ORE, out int availableCount) 
                            && availableCount > 0)
                        || (availableMountainNaturalResourceMinesDict.TryGetValue(NaturalResourceID.IRON_ORE, out List<MountainNaturalResourceMine> mountainMines) 
                            && mountainMines.Count > 0))
                    {
                        UpdateAdvice(adviceType);
                    }
                    else
                    {
                        // When no ore source is reachable, or ore was already produced or the tech
                        // is missing, the blast furnace hint is evaluated instead.
                        CheckAdvice(AdviceType.BUILD_BLAST_FURNACE);
                        RemoveAdvice(adviceType);
                    }
                }
                else
                {
                    CheckAdvice(AdviceType.BUILD_BLAST_FURNACE);
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.BUILD_BLAST_FURNACE:
                // Needs both ore and coal produced once, and no blast furnace counted yet.
                if (HasProducedItem(ItemID.IRON_ORE) 
                      && HasProducedItem(ItemID.COAL) 
                      && buildingCountDict[BuildingID.Blast_Furnace] == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.NO_WELL:
                // If the Well key is absent, the advice is removed.
                if (buildingsDict.TryGetValue(BuildingID.Well, out List<Building> wellBuildings)
                    && wellBuildings.Count == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType);
                }
                break;

            case AdviceType.BUILD_HARBOUR:
                // Evaluated only while some land mass stays undiscovered. Once all are discovered
                // this case neither shows nor removes the advice.
                if (discoveredLandMasses.Count < Game.instance.floorData.landMasses.Count)
                {
                    List<Building> harbourBuildings = buildingsDict[BuildingID.Harbour];
                    // Shown while the harbour list and the harbour construction list have equal
                    // counts and there is at most one harbour. Otherwise the boat hint is
                    // evaluated next.
                    if (harbourBuildings.Count == buildingsConstructionDict[BuildingID.Harbour].Count 
                        && harbourBuildings.Count <= 1)
                    {
                        UpdateAdvice(adviceType);
                    }
                    else
                    {
                        RemoveAdvice(adviceType);
                        CheckAdvice(AdviceType.BUILD_BOAT);
                    }
                }
                break;

            case AdviceType.BUILD_BOAT:
                // Boats still in the BUILDING state are ignored. Any other boat completes this
                // hint and moves the chain on to provisions.
                List<Boat> activeBoatList = boats.FindAll(delegate (Boat _boat) { return _boat.state != Boat.State.BUILDING; });
                if (activeBoatList.Count == 0)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType, true);
                    CheckAdvice(AdviceType.COLLECT_COLONY_PROVISIONS);
                }
                break;

            case AdviceType.COLLECT_COLONY_PROVISIONS:
                bool isAnyPortReady = false;
                foreach (Building port in ports)
                {
                    // Ports without expedition data are skipped. One port with ready provisions is
                    // enough to finish the hint.
                    if (port.portExpeditionData != null && port.portExpeditionData.AreProvisionsReady())
                    {
                        isAnyPortReady = true;
                        break;
                    }
                }
                if (!isAnyPortReady)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType, true);
                    CheckAdvice(AdviceType.ASSIGN_COLONY_BOAT);
                }
                break;

            case AdviceType.ASSIGN_COLONY_BOAT:
                bool isAnyBoatAvailable = false;
                foreach (Boat boat in boats)
                {
                    // Any transport boat flagged as a colony ship counts as an assigned colony
                    // boat.
                    if (boat is TransportBoat && (boat as TransportBoat).isColonyShip)
                    {
                        isAnyBoatAvailable = true;
                        break;
                    }
                }
                if (!isAnyBoatAvailable)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType, true);
                    CheckAdvice(AdviceType.FIRST_TRADE_ROUTE);
                }
                break;

            case AdviceType.FIRST_TRADE_ROUTE:
                bool doesBoatHaveRoute = false;
                foreach (Boat boat in boats)
                {
                    // A transport boat with two or more vehicle stops counts as having a trade
                    // route.
                    if (boat is TransportBoat && (boat as TransportBoat).vehicleStops.Count >= 2)
                    {
                        doesBoatHaveRoute = true;
                        break;
                    }
                }
                if (!doesBoatHaveRoute)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType, true);
                }
                break;

            case AdviceType.CHECK_MAP:
                // These CHECK_ hints read flags on the saved user profile, which the Register
                // methods below set. They are removed but not marked complete.
                if (!ProjectRomeUser.me.hasCheckedMap)
                {
                    UpdateAdvice(AdviceType.CHECK_MAP);
                }
                else
                {
                    RemoveAdvice(AdviceType.CHECK_MAP);
                }
                break;

            case AdviceType.CHECK_PRIORTY_LUMBERJACK:
                if (!ProjectRomeUser.me.hasCheckedPriorityLumberjack)
                {
                    UpdateAdvice(AdviceType.CHECK_PRIORTY_LUMBERJACK);
                }
                else
                {
                    RemoveAdvice(AdviceType.CHECK_PRIORTY_LUMBERJACK);
                }
                break;

            case AdviceType.CHECK_BLOCKED_ROADS:
                // Shown while at least 5 roads are counted as blocked.
                if (blockedRoadsCount >= 5)
                {
                    UpdateAdvice(AdviceType.CHECK_BLOCKED_ROADS);
                }
                else
                {
                    RemoveAdvice(AdviceType.CHECK_BLOCKED_ROADS);
                }
                break;
            case AdviceType.CHECK_MARKET_PANEL:
                if (!ProjectRomeUser.me.hasCheckedMarketPanel)
                {
                    UpdateAdvice(AdviceType.CHECK_MARKET_PANEL);
                }
                else
                {
                    RemoveAdvice(AdviceType.CHECK_MARKET_PANEL);
                }
                break;
            case AdviceType.BUILD_SPACE_PORT:
                // Same rule as the harbour hint: the space port and space port construction lists
                // must have equal counts, with at most one space port. Otherwise the market panel
                // hint is evaluated.
                if (buildingsDict[BuildingID.Space_Port].Count == buildingsConstructionDict[BuildingID.Space_Port].Count
                        && buildingsDict[BuildingID.Space_Port].Count <= 1)
                {
                    UpdateAdvice(adviceType);
                }
                else
                {
                    RemoveAdvice(adviceType);
                    CheckAdvice(AdviceType.CHECK_MARKET_PANEL);
                }
                break;
        }
    }

    /// <summary>
    /// Registers new or updates old Advice for the player
    /// </summary>
    private void UpdateAdvice(AdviceType adviceType, List<Entity> entities = null, int targetCount = -1)
    {
        // If this advice has previously been completed, we don't want to show it again.
        if (completedAdviceHash.Contains(adviceType))
        {
            // Also guards callers that call UpdateAdvice directly for a type other than the one
            // being checked.
            return;
        }

        PlayerAdviceItem advice;
        // Update old advice
        if (currentAdviceItemsDict.TryGetValue(adviceType, out advice))
        {
            // An existing item is refreshed in place and no change event is raised.
            advice.Update(entities, targetCount);
        }
        // Create new advice
        else
        {
            advice = new PlayerAdviceItem();
            advice.OnCreate(adviceType, entities);

            // The dictionary gives lookup by type and the list keeps the order of display; both
            // must change together.
            currentAdviceItemsDict[adviceType] = advice;
            currentAdviceItems.Add(advice);

            // Only the local player's advice changes are broadcast to the UI.
            if (IsMe())
            {
                GameEventAggregator.Emit("meAdviceChanged");
            }
        }
    }

    /// <summary>
    /// Removes an advice and sets it as a completed advice.
    /// </summary>
    private void RemoveAdvice(AdviceType adviceType, bool isComplete = false)
    {
        // Does nothing when the advice is not shown. In that case isComplete is ignored, so advice
        // can only be marked complete while it is shown.
        if (currentAdviceItemsDict.ContainsKey(adviceType))
        {
            PlayerAdviceItem advice = currentAdviceItemsDict[adviceType];

            currentAdviceItemsDict.Remove(adviceType);
            currentAdviceItems.Remove(advice);

            if (isComplete)
            {
                // Completed types are rejected by both CheckAdvice and UpdateAdvice from then on.
                completedAdviceHash.Add(adviceType);
            }

            if (IsMe())
            {
                GameEventAggregator.Emit("meAdviceChanged");
            }
        }
    }

    /// <summary>
    /// Whether the player has completed the given advice
    /// </summary>
    private bool HasCompletedAdvice(AdviceType adviceType)
    {
        return completedAdviceHash.Contains(adviceType);
    }

    public TrainSignalBlock CreateTrainSignalBlock()
    {
        TrainSignalBlock newTrainSignalBlock = new TrainSignalBlock();
        // The counter is read before it is incremented, so the first block gets the counter's
        // current value and the next block gets one more.
        newTrainSignalBlock.uid = currentTrainSignalUId;
        currentTrainSignalUId++;

        trainSignals.Add(newTrainSignalBlock);
        return newTrainSignalBlock;
    }

    public void RemoveTrainSignalBlock(TrainSignalBlock trainSignalBlock)
    {
        trainSignals.Remove(trainSignalBlock);
    }

    public TrainSignalBlock GetTrainSignalBlock(int uid)
    {
        // Linear search by uid. Returns null when no block has that uid.
        foreach (TrainSignalBlock trainSignal in trainSignals)
        {
            if (trainSignal.uid == uid)
            {
                return trainSignal;
            }
        }
        return null;
    }

    public void CreateAI(ScenarioPlayer scenarioPlayer)
    {
        // Does nothing if ai2 already exists, so repeated calls keep the first instance.
        if (ai2 != null)
        {
            return;
        }
        ai2 = new AI2LogicData();
        ai2.OnCreation(this);
    }

    public void RemoveAI()
    {
    }

    public bool ProcessAction(int action)
    {
        // The integer is cast to the Action enum. Values that match no case do nothing, and the
        // method returns true for every value.
        Action gameAction = (Action)action;

        switch (gameAction)
        {
            case Action.AI2_Process_Job:
                ai2.ProcessJob();
                break;
            case Action.Process_Item_History:
                ProcessItemQuantityHistory();
                break;
            case Action.Check_Notification_Expirations:
                CheckNotificationExpirations();
                break;
            case Action.Game_Time_Up:
                RegisterDefeat();
                break;
            case Action.Recheck_Item_Exports:
                DoRecheckAllItemExports();
                break;
            case Action.Calculate_Global_Productivity:
                CalculateGlobalProductivity();
                break;
            case Action.Process_Cash_Money_Records:
                ProcessCashMoneyRecords();
                break;
            case Action.Check_Advice:
                CheckNextAdvice();
                break;
            case Action.Process_Item_Rates_History:
                ProcessItemRateHistory();
                break;
            case Action.Check_Market_Contracts:
                Game.instance.marketData.CheckContracts();
                break;
            case Action.Recheck_Victory_Conditions:
                Game.instance.victoryData.RecheckVictoryConditions(this);
                break;
        }

        return true;
    }

    public void ProcessGainedTile(FloorTile gainedFloorTile)
    {
        ProcessChangedTile(gainedFloorTile, 1);
        // The hash set rejects duplicate coordinates, so the list gets each coordinate once, in
        // the order tiles were gained.
        if (ccOwnedTileCoordsHash.Add(gainedFloorTile.coord))
        {
            ccOwnedTileCoords.Add(gainedFloorTile.coord);
        }
    }

    public void ProcessLostTile(FloorTile lostFloorTile)
    {
        ProcessChangedTile(lostFloorTile, -1);
        // The list entry is removed only if the hash held the coordinate, which keeps the two
        // collections in step.
        if (ccOwnedTileCoordsHash.Remove(lostFloorTile.coord))
        {
            ccOwnedTileCoords.Remove(lostFloorTile.coord);
        }
    }

    /// <summary>
    /// change is +1 when a tile is gained and -1 when it is lost. Every counter below is adjusted
    /// by it, so gain and loss of the same tile cancel out.
    /// </summary>
    private void ProcessChangedTile(FloorTile floorTile, int change)
    {
        int layerCount = floorTile.layers.Count;
        while (layerCount-- > 0)
        {
            FloorTileLayer layer = floorTile.layers[layerCount];

            if (layer.type == FloorTileLayer.Type.LAND && layer.IsFertile())
            {
                availableFertileLayersCount += change;
            }

            if (layer.occupier != null)
            {
                // Each tree on the tile changes the total tree count. A grown tree also changes
                // the grown count and makes idle lumberjacks re-check for work.
                if (layer.occupier is Tree tree)
                {
                    ChangeTreeCount(change);
                    if (tree.state == Environment.State.GROWN)
                    {
                        availableGrownTreeCount += change;
                        CheckAllLumberjacks();
                    }
                }
                else if (layer.HasOccupier(out NaturalResource naturalResourceOccupier)
                         && naturalResourceOccupier.groupId > -1)
                {
                    if (change > 0)
                    {
                        // Group ids are recorded only on gain, and the set prevents duplicates in
                        // the list. On loss the group ids are left in place.
                        if (availableNaturalResourceGroupIdsHashDict[naturalResourceOccupier.typeId].Add(naturalResourceOccupier.groupId))
                        {
                            availableNaturalResourceGroupBuildingUIdsDict[naturalResourceOccupier.typeId].Add(naturalResourceOccupier.groupId);
                        }

                        NaturalResourceGroup naturalResourceGroup;
                        if (Game.instance.naturalResourceGroupDict.TryGetValue(naturalResourceOccupier.groupId, out naturalResourceGroup))
                        {
                            CreateNaturalResourceGroupAvailableNotification(naturalResourceGroup);
                        }
                    }
                    // The amount is added or subtracted with the sign of change. Example: a
                    // resource of amount 40 on a lost tile lowers the count by 40.
                    availableNaturalResourceCount[naturalResourceOccupier.typeId] += naturalResourceOccupier.amount * change;

                    // reset the idle worker unit checks for any surface mines that are looking for this kind of natural resource
                    foreach (BuildingID building in Game.instance.codex.surfaceMinerBuildings)
                    {
                        int minerCount = buildingsDict[building].Count;
                        while(minerCount-- > 0)
                        {
                            // Only surface miners targeting this resource type get their idle
                            // workers re-checked, since the amount they can reach has changed.
                            if(buildingsDict[building][minerCount].productionData.targetNaturalResourceTypeId == naturalResourceOccupier.typeId)
                            {
                                buildingsDict[building][minerCount].CheckForIdleWorkerUnits();
                            }
                        }
                    }
                }
                else if (layer.HasOccupier(out MountainNaturalResourceMine naturalResourceMineOccupier)
                         && naturalResourceMineOccupier.occupierData.mainBaseLayer == layer)
                {
                    if (change > 0)
                    {
                        availableMountainNaturalResourceMinesDict[naturalResourceMineOccupier.naturalResourceTypeId].Add(naturalResourceMineOccupier);
                        CreateMountainNaturalResourceMineAvailableNotification(naturalResourceMineOccupier);
                    }
                    else
                    {
                        availableMountainNaturalResourceMinesDict[naturalResourceMineOccupier.naturalResourceTypeId].Remove(naturalResourceMineOccupier);
                    }

                    // Whenever ai is set, the mine is passed to it, on loss as well as on gain.
                    if(ai != null)
                    {
                        ai.AddAvailableMountainNaturalResourceMine(naturalResourceMineOccupier);
                    }
                }
                else if(layer.HasOccupier(out Runestone runestone))
                {
                    runestone.RecheckControllingPlayer();
                }
            }
            if (layer.type == FloorTileLayer.Type.WATER && layer.HasEnvironmentOccupier(EntityInfo.Type.WATER_CONTENT))
            {
                // The first environment occupier is taken as the water content once
                // HasEnvironmentOccupier confirmed one of that type exists.
                WaterContent fish = layer.environmentOccupiers[0] as WaterContent;
                if (change > 0)
                {
                    availableFish.Add(fish);
                }
                else
                {
                    availableFish.Remove(fish);
                }
            }

            // A crashed colony ship with no recovering player is recovered by whichever player
            // first gains its tile. Losing a tile also triggers this.
            if (layer.HasOccupier(out CrashedColonyShip crashedColonyShip)
                && crashedColonyShip.recoveringPlayer == null)
            {
                crashedColonyShip.OnRecovered(this);
                CreateRecoveredCrashedColonyShipNotification(crashedColonyShip);
            }
        }

        // ai2 is told about the territory change only for the exact values +1 and -1.
        if (change == 1)
        {
            if (ai2 != null)
            {
                ai2.OnTerritoryGain(floorTile);
            }
        }
        else if (change == -1
                 && ai2 != null)
        {
            ai2.OnTerritoryLost(floorTile);
        }
    }

    public void OnTreePlanted(Flora tree)
    {
        treesPlantedCount++;
        // treesPlantedCount counts plantings, while ChangeTreeCount also refreshes the tree alert.
        ChangeTreeCount(1);

        // The list comes from a shared pool and must be given back with ReusableData.Release at
        // the end.
        List<Building> outBuildings = ReusableData.GetBuildingList();
         GetProximityBoostBuildings(outBuildings);
        BuildingProximityBoostData highestBoostForTree = null;
        foreach (Building proximityBoostBuilding in outBuildings)
        {
            BuildingProximityBoostData buildingProximityBoostData = proximityBoostBuilding.GetDataComponent<BuildingProximityBoostData>();
            if (buildingProximityBoostData != null)
            {
                // Only boost buildings whose target area covers the tree's coordinate take part.
                if (buildingProximityBoostData.targetCoordHash.Contains(tree.occupierData.mainBaseLayer.coord))
                {
                    // If the new data is better than the old.
                    if(highestBoostForTree == null 
                       || buildingProximityBoostData.GetInfo().boost > highestBoostForTree.GetInfo().boost)
                    {
                        highestBoostForTree = buildingProximityBoostData;
                    }
                }
            }
        }
        if (highestBoostForTree != null)
        {
            highestBoostForTree.AddTargetEntity(tree);
        }
        ReusableData.Release(outBuildings);
    }

    private void ChangeTreeCount(int change)
    {
        availableTreeCount += change;
        ProcessAvailableTreesAlert();
    }

    public void OnTreeChopped(Tree tree)
    {
        // The available count only falls for trees on this player's own tiles, but the grown count
        // falls for any chopped tree.
        if (tree.occupierData.mainBaseLayer.parentTile.owner == this)
        {
            availableTreeCount--;
        }
        availableGrownTreeCount--;

        // Every forestry re-checks its workers, because a chopped tree may free a tile for
        // planting.
        foreach (Building forestryBuilding in buildingsDict[BuildingID.Forestry])
        {
            forestryBuilding.ForceWorkerIdleCheck();
        }
        
        ProcessAvailableTreesAlert();

        if(IsMe())
        {
            GameEventAggregator.Emit("meTreeCountChanged");
        }
    }

    public void OnTreeGrown(Tree tree)
    {
        List<Building> sortedLumberjackBuildings = ReusableData.GetBuildingList();
        int lumberjackCount = buildingsDict[BuildingID.Lumberjack_Hut].Count;
        // Only lumberjack huts whose worker exists and is sleeping are woken.
        while(lumberjackCount-- > 0)
        {
            Building lumberjackBuilding = buildingsDict[BuildingID.Lumberjack_Hut][lumberjackCount];
            Unit worker = lumberjackBuilding.GetWorkerUnit();
            if(worker != null
               && worker.isSleeping)
            {
                sortedLumberjackBuildings.Add(lumberjackBuilding);
            }
        }
        sortedLumberjackBuildings.Sort(delegate (Building b1, Building b2)
        {
            float distance1 = FloorIntVector2.VeryCheapDistance(b1.occupierData.mainBaseLayer.coord, tree.occupierData.mainBaseLayer.coord);
            float distance2 = FloorIntVector2.VeryCheapDistance(b2.occupierData.mainBaseLayer.coord, tree.occupierData.mainBaseLayer.coord);
    
            if (distance1 < distance2)
            {
                return -1;
            }
            if(distance1 > distance2)
            {
                return 1;
            }
    
            // Equal distances fall back to uid order, so the sort result is deterministic.
            return b1.uid.CompareTo(b2.uid);
        });
        lumberjackCount = sortedLumberjackBuildings.Count;
        // The loop walks the sorted list from its end, so the farthest hut is checked first and
        // the nearest last.
        while (lumberjackCount-- > 0)
        {
            sortedLumberjackBuildings[lumberjackCount].ForceWorkerIdleCheck();
        }
        ReusableData.Release(sortedLumberjackBuildings);

        availableGrownTreeCount++;

        if (IsMe())
        {
            GameEventAggregator.Emit("meTreeCountChanged");
        }
    }

    private void CheckAllLumberjacks()
    {
        int lumberjackCount = buildingsDict[BuildingID.Lumberjack_Hut].Count;
        while (lumberjackCount-- > 0)
        {
            // Only huts that report idle get the forced check.
            if(buildingsDict[BuildingID.Lumberjack_Hut][lumberjackCount].IsIdle())
            {
                buildingsDict[BuildingID.Lumberjack_Hut][lumberjackCount].ForceIdleCheck();
            }
        }
    }

    public void OnHarvestNaturalResourceCount(NaturalResourceID naturalResourceTypeId, int change)
    {
        // change is subtracted from both counts, and each is clamped at zero. Example: available
        // 3, harvested 5, gives -2, stored as 0.
        availableNaturalResourceCount[naturalResourceTypeId] -= change;
        if(availableNaturalResourceCount[naturalResourceTypeId] < 0)
        {
            availableNaturalResourceCount[naturalResourceTypeId] = 0;
        }
        visibleNaturalResourceCount[naturalResourceTypeId] -= change;
        if (visibleNaturalResourceCount[naturalResourceTypeId] < 0)
        {
            visibleNaturalResourceCount[naturalResourceTypeId] = 0;
        }

        // Harvesting lowers the stone count that the stone alert reads.
        ProcessAvailableStoneAlert();
    }

    /// <summary>
    /// Clean up targets and hashes when a NaturalResource is destroyed.
    /// </summary>
    public void OnNaturalResourceDestroyed(NaturalResource naturalResource)
    {
        // The destroyed resource's main base layer is removed from every surface miner's priority
        // layers so no miner keeps targeting it.
        foreach (BuildingID building in Game.instance.codex.surfaceMinerBuildings)
        {
            foreach (Building worker in buildingsDict[building])
            {
                if (worker.priorityLayersData != null)
                {
                    worker.priorityLayersData.TryRemovePriorityLayer(naturalResource.occupierData.mainBaseLayer);
                }
            }
        }
    }

    public void ProcessAvailableTreesAlert()
    {
        // Alerts go only to the local player's panel.
        if (!IsMe())
        {
            return;
        }

        // Shown when 10 or fewer trees are available, with the count passed for display.
        GameUI.instance.notificationsPanelUI.ToggleTreeAlert((availableTreeCount <= 10), availableTreeCount);
    }

    public void ProcessAvailableStoneAlert()
    {
        if (!IsMe())
        {
            return;
        }

        bool hasShaftMiner = false;
        foreach (BuildingID buildingId in Game.instance.codex.shaftMinerBuildings)
        {
            foreach (Building building in buildingsDict[buildingId])
            {
                // A shaft miner with no target resource type set stops the stone alert. The break
                // only leaves the inner loop, and the flag stays true once set.
                if (building.productionData.targetNaturalResourceTypeId == NaturalResourceID._NONE)
                {
                    hasShaftMiner = true;
                    break;
                }
            }
        }
        // Stone on owned tiles plus stored stone. Example: 12 on the map and 5 stored give 17,
        // which shows the alert if no such shaft miner exists.
        int stoneCount = availableNaturalResourceCount[NaturalResourceID.STONE] + itemQuantityDict[ItemID.STONE];
        GameUI.instance.notificationsPanelUI.ToggleStoneAlert(!hasShaftMiner && stoneCount <= 20, stoneCount);
    }

    public void UpdateBlockedTrain(Train train, bool isBlocked)
    {

    }

    public void RegisterManualItemDestruction()
    {
        hasManuallyDestroyedItem = true;
    }

    public bool GetHasManuallyDestroyedItem()
    {
        return hasManuallyDestroyedItem;
    }

    public void RegisterWatchtowerUpgradeSeen()
    {
        // The flag is saved to the user profile so it persists, and the overlay is also switched
        // off for this player right away.
        ProjectRomeUser.me.hasSeenOverlayWatchtowerUpgrade = true;
        ProjectRomeUser.me.Save();
        shouldShowOverlayWatchtowerUpgrade = false;
    }

    public void RegisterSurfaceMineUpgradeSeen()
    {
        ProjectRomeUser.me.hasSeenOverlaySurfaceMineUpgrade = true;
        ProjectRomeUser.me.Save();
        shouldShowOverlaySurfaceMineUpgrade = false;
    }

    public void RegisterShaftMineUnlockSeen()
    {
        ProjectRomeUser.me.hasSeenOverlayShaftMineUnlock = true;
        ProjectRomeUser.me.Save();
        shouldShowOverlayShaftMineUnlock = false;
    }

    public void RegisterGeneralUpgradeSeen()
    {
        // Unlike the other overlays, this one only clears the in-memory flag and saves nothing to
        // the profile.
        shouldShowOverlayGeneralUpgrade = false;
    }

    public void RegisterSeenMap()
    {
        // Runs only the first time. ForceCheckAdvice then re-evaluates CHECK_MAP, which sees the
        // flag and removes the hint.
        if (!ProjectRomeUser.me.hasCheckedMap)
        {
            ProjectRomeUser.me.hasCheckedMap = true;
            ProjectRomeUser.me.Save();
            ForceCheckAdvice(AdviceType.CHECK_MAP);
        }
    }

    public void RegisterCheckedPriorityLumberjack()
    {
        if (!ProjectRomeUser.me.hasCheckedPriorityLumberjack)
        {
            ProjectRomeUser.me.hasCheckedPriorityLumberjack = true;
            ProjectRomeUser.me.Save();
            ForceCheckAdvice(AdviceType.CHECK_PRIORTY_LUMBERJACK);
        }
    }

    public void RegisterSeenMarketPanel()
    {
        if (!ProjectRomeUser.me.hasCheckedMarketPanel)
        {
            ProjectRomeUser.me.hasCheckedMarketPanel = true;
            ProjectRomeUser.me.Save();
            ForceCheckAdvice(AdviceType.CHECK_MARKET_PANEL);
        }
    }

    public void OnCreateTransportConnection(TransportConnection transportConnection)
    {
        // Pre-increment, so the first connection gets the counter's starting value plus one.
        currentTransportConnectionUId++;
        transportConnection.uid = currentTransportConnectionUId;

        // Wiring happens before the connection joins the list, and AssignTransportConnection keys
        // its lookup entry by the counter just set.
        AssignTransportConnection(transportConnection);

        transportConnections.Add(transportConnection);
    }

    private void AssignTransportConnection(TransportConnection transportConnection)
    {
        switch (transportConnection.type)
        {
            case TransportConnection.Type.BUILDING_FLAG:
                // A building-flag link may start at either end. If it has a start flag, the flag
                // is outgoing and the end building incoming. Otherwise the end flag is incoming
                // and the start building outgoing. With neither, the link is only logged.
                Flag startBuildingFlag = transportConnection.GetStartFlag();
                if (startBuildingFlag != null)
                {
                    startBuildingFlag.AddOutgoingTransportConnection(transportConnection);
                    transportConnection.GetEndBuilding().AddIncomingTransportConnection(transportConnection);
                }
                else
                {
                    Flag endBuildingFlag = transportConnection.GetEndFlag();
                    if(endBuildingFlag != null)
                    {
                        endBuildingFlag.AddIncomingTransportConnection(transportConnection);
                        transportConnection.GetStartBuilding().AddOutgoingTransportConnection(transportConnection);
                    }
                    else
                    {
                        Debug.Log("NULL CONNECTION 0??:" + transportConnection);
                    }
                }
                break;
            case TransportConnection.Type.BUILDING:
                Building startBuilding = transportConnection.GetStartBuilding();
                Building endBuilding = transportConnection.GetEndBuilding();
                // Both buildings must exist, otherwise nothing is wired and the connection is
                // logged.
                if (startBuilding != null
                    && endBuilding != null)
                {
                    startBuilding.AddOutgoingTransportConnection(transportConnection);
                    endBuilding.AddIncomingTransportConnection(transportConnection);
                }
                else
                {
                    Debug.Log("NULL CONNECTION 1??:" + transportConnection);
                }
                break;
            case TransportConnection.Type.ROAD:
                RoadConnection roadConnection = transportConnection as RoadConnection;
                Flag startRoadFlag = roadConnection.GetStartFlag();
                Flag endRoadFlag = roadConnection.GetEndFlag();
                startRoadFlag.AddOutgoingTransportConnection(roadConnection);
                endRoadFlag.AddIncomingTransportConnection(roadConnection);
                // The road is told about the connection at each of its two flags.
                roadConnection.road.AssignTransportConnection(startRoadFlag, roadConnection);
                roadConnection.road.AssignTransportConnection(endRoadFlag, roadConnection);
                break;
            case TransportConnection.Type.SEA:
                SeaConnection seaConnection = transportConnection as SeaConnection;
                Building startSeaBuilding = seaConnection.startPort;
                Building endSeaBuilding = seaConnection.endPort;
                startSeaBuilding.AddOutgoingTransportConnection(seaConnection);
                endSeaBuilding.AddIncomingTransportConnection(seaConnection);
                // Sea and track links also join their vehicle stop, besides their start and end
                // buildings.
                seaConnection.vehicleStop.AddTransportConnection(seaConnection);
                break;
                case TransportConnection.Type.TRACK:
                    TrackConnection trackConnection = transportConnection as TrackConnection;
                    Building startTrackBuilding = trackConnection.startStation;
                    Building endTrackBuilding = trackConnection.endStation;
                    startTrackBuilding.AddOutgoingTransportConnection(trackConnection);
                    endTrackBuilding.AddIncomingTransportConnection(trackConnection);
                    trackConnection.vehicleStop.AddTransportConnection(trackConnection);
                    break;
                }

                // The key is currentTransportConnectionUId, not transportConnection.uid, so this
                // call must come right after the counter is set to the connection's uid. The entry
                // is written even when a building link above was only logged.
                transportConnectionUIdDict[currentTransportConnectionUId] = transportConnection;
    }

    public TransportConnection GetTransportConnection(int uid)
    {
        // Returns null, the default for this reference type, when no connection has that uid.
        return transportConnectionUIdDict.GetValueOrDefault(uid);
    }
}

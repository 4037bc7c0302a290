/*
 * Drives the in-game entity info panel through real clicks and checks what its sub-panels draw for
 * a producing building, a trade terminal, and a boat's cargo and route. Each test builds its
 * entities by hand and places one on a map tile. PlaceAndClick then clicks it and checks that the
 * panel opened on that very entity. Values are changed on the entity or through panel buttons, and
 * labels, fill amounts, grids and rows are read back. Some changes redraw the panel by themselves;
 * others need the test to call Refresh or click again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J43_J46_EntityPanelsTests
{
	/// <summary>
	/// An expression-bodied property is read anew on each access, so a test always gets the panel
	/// of the current GameUI instance, even after a scenario restarts.
	/// </summary>
	static EntityInfoPanel2UI Panel => GameUI.instance.entityInfoPanel2UI;

	/// <summary>The entity, placed in the running game on the tile at (x, y), clicked.</summary>
	static void PlaceAndClick(Entity entity, int x, int y)
	{
		TestScene.Place(entity, x, y);
		TestScene.Click(x, y);
		// The test fails at once if the click picked another entity or left the panel closed, so
		// later asserts never read a stale panel.
		Assert.Same(entity, Panel.entity);
		Assert.True(Panel.gameObject.activeSelf);
	}

	static float[] Points(ChartAndGraph.GraphChartBase graph)
	{
		// Only the y values of the graph's Data1 category are returned, in drawing order, so a
		// whole series can be compared without its x positions.
		return graph.DataSource.GetCategory("Data1").points.Select(p => p.y).ToArray();
	}

	static string[] Icons(Transform grid)
	{
		// GetComponentsInChildren also returns nested components, so only direct children of the
		// grid are kept. Each icon becomes its sprite name plus its amount label, for example
		// ItemID_IRON x2.
		return grid.GetComponentsInChildren<ItemStorageUI>().Where(c => c.transform.parent == grid)
			.Select(icon => icon.iconImg.sprite.name + " x" + icon.amountLbl.text).ToArray();
	}

	static Item Cargo(ItemID itemTypeId, Building nextEnd)
	{
		// Only the item type and the end building of the next connection are set. J45 relies on
		// that end: items whose end is the docked port are the ones expected under unloading.
		return new Item { typeId = itemTypeId, nextTransportConnection = new TransportConnection { end = nextEnd } };
	}

	[Fact]
	public void J43_ProductionStats_DayWeekMonthGraphAndBar()
	{
		// A game tested from the map editor takes clicks at once.
		J52_J62_J74_MapEditorTests.Editor();
		J52_J62_J74_MapEditorTests.TestPlay();
		// Each history holds fewer values than its graph has points, so every graph is expected to
		// pad the history on the left with zeros.
		var building = new Building { productionData = new BuildingProductionData() };
		building.productionData.optimalItemProductionRateDayHistories[ItemID.IRON] = new Queue<float>(new[] { 0.5f, 1.5f });
		building.productionData.optimalItemProductionRateWeekHistories[ItemID.IRON] = new Queue<float>(new[] { 0.5f, 0.75f, 1f });
		building.productionData.optimalItemProductionRateMonthHistories[ItemID.IRON] = new Queue<float>(new[] { 0.4f });
		PlaceAndClick(building, 2, 4);
		var stats = Panel.productionStatsUI;
		Assert.True(stats.gameObject.activeSelf);
		Assert.False(Panel.boatStorageUI.gameObject.activeSelf || Panel.selectMarketContractSidePanelUI.gameObject.activeSelf);

		float[] day = Points(stats.graph);
		Assert.Equal(24, day.Length);
		Assert.Equal(new float[22], day.Take(22));
		Assert.Equal(new[] { 0.5f, 1.5f }, day.Skip(22));
		// The day graph has 24 points: two values and 22 zeros before them. The top label is the
		// largest value, 1.5. Each expected productivity equals the history's mean times 100. Here
		// (0.5 + 1.5) / 2 = 1.0 shows as 100, with the first fill image full.
		Assert.Equal(("1.5", "24 hours ago", "100"), (stats.vertAxisTopLbl.text, stats.horAxisLeftLbl.text, stats.productivityLbl.text));
		Assert.Equal(1f, stats.productivityFillImg1.fillAmount);

		// The bool is the toggle's new state; true switches to that view.
		stats.ClickViewModeLastWeek(true);
		// The week graph has 7 points: four zeros, then the three week values. The top label 1.0
		// is the largest value and the middle 0.5 is half of it. The productivity is (0.5 + 0.75 +
		// 1) / 3 = 0.75, shown as 75.
		Assert.Equal(new[] { 0f, 0f, 0f, 0f, 0.5f, 0.75f, 1f }, Points(stats.graph));
		Assert.Equal(("1.0", "0.5", "7 days ago", "75"), (stats.vertAxisTopLbl.text, stats.vertAxisMiddleLbl.text, stats.horAxisLeftLbl.text, stats.productivityLbl.text));

		// Switching to month and then passing false to the day toggle is expected to leave the
		// month view in place, so a toggle turning off does not change the mode.
		stats.ClickViewModeLastMonth(true);
		stats.ClickViewModeLastDay(false);
		float[] month = Points(stats.graph);
		// The month graph has 28 points although its left label reads 30 days ago. The single
		// value 0.4 is the last point, shown as 40 and as a 0.4 fill on the second image.
		Assert.Equal(28, month.Length);
		Assert.Equal(0.4f, month.Last());
		Assert.Equal(("30 days ago", "40"), (stats.horAxisLeftLbl.text, stats.productivityLbl.text));
		Assert.Equal(0.4f, stats.productivityFillImg2.fillAmount);
	}

	[Fact]
	public void J44_RunningCostRow_AmountsAndSelectUnlessEngaged()
	{
		TestScene.PlayGame();
		// The contract expires at tick 3000, and the clock is set to 600 before the row refreshes.
		// With 30 of 50 iron in hand, the expected rate label is 30.0.
		var contract = new MarketContract { expirationTick = 3000 };
		var runningCost = new RunningCost { cost = new ItemStack(ItemID.IRON, 50), currentAmount = 30, amountNeeded = 20 };
		var terminal = new Building { tradeTerminalData = new BuildingTradeTerminalData() };
		contract.runningCosts.Add(runningCost);
		Game.instance.marketData.activeContracts.Add(contract);
		PlaceAndClick(terminal, 2, 4);
		var sidePanel = Panel.selectMarketContractSidePanelUI;
		// Rows are looked up by contract on each call, because a new click redraws the side panel
		// and replaces its rows.
		Func<EntityInfoSelectMarketContractRunningCostRowUI> Row = () => sidePanel.GetComponentsInChildren<EntityInfoSelectMarketContractRunningCostRowUI>().Single(r => r.marketContract == contract);
		// Exactly one row is expected, for the single running cost of the single active contract.
		var row = Assert.Single(sidePanel.GetComponentsInChildren<EntityInfoSelectMarketContractRunningCostRowUI>());
		Game.instance.gameTick = 600;
		row.Refresh();

		Assert.Equal("ItemID_IRON", row.iconImg.sprite.name);
		Assert.Equal(("30", "50", "30.0"), (row.currentAmountLbl.text, row.targetAmountLbl.text, row.avgItemRateLbl.text));
		Assert.True(row.selectBtn.gameObject.activeSelf);
		// Selecting engages the contract on the terminal under the cost's item type, iron, and
		// marks this row as selected.
		row.ClickSelect();
		Assert.Same(row, sidePanel.selectedRowUI);
		Assert.Same(contract, terminal.tradeTerminalData.engagedMarketContractDict[ItemID.IRON]);

		// Clicked again, the terminal is already engaged on that contract, so its redrawn row
		// offers no select button.
		TestScene.Click(2, 4);
		Assert.False(Row().selectBtn.gameObject.activeSelf);
	}

	[Fact]
	public void J45_BoatCargo_UnloadLoadOnBoardAndRedraws()
	{
		TestScene.PlayGame();
		var port = new Building();
		var boat = new TransportBoat();
		// Three stored items out of capacity 10 give the 3/10 label. The stone is only destined,
		// so it is counted neither in the capacity nor on board until it is added.
		boat.storageData.capacity = 10;
		boat.storageData.storedItems.AddRange(new[] { Cargo(ItemID.IRON, port), Cargo(ItemID.COAL, new Building()), Cargo(ItemID.IRON, port) });
		var stone = Cargo(ItemID.STONE, null);
		boat.storageData.destinedItems.Add(stone);
		PlaceAndClick(boat, 2, 6);
		var cargo = Panel.boatStorageUI;
		Assert.False(Panel.productionStatsUI.gameObject.activeSelf);
		Assert.Equal("Clipper", Panel.titleLbl.text);

		Assert.Equal("3/10", cargo.capacityLbl.text);
		// This is the bar's expected width for 3 of 10 filled, compared to three decimals.
		Assert.Equal(90.6f, cargo.capacityBar.rectTransform.sizeDelta.x, 3);
		// No port is docked yet, so the unloading and loading groups are hidden and everything is
		// on board, with the two irons grouped as x2.
		Assert.False(cargo.unloadingStorageGrp.activeSelf);
		Assert.False(cargo.loadingStorageGrp.activeSelf);
		Assert.Equal("On board (3)", cargo.mainStorageLbl.text);
		Assert.Equal(new[] { "ItemID_IRON x2", "ItemID_COAL x1" }, Icons(cargo.mainItemGridTfm));

		// Docking at the port that both irons end at moves them to the unloading group. The
		// destined stone shows as loading.
		boat.SetDockedPort(port);
		Assert.True(cargo.unloadingStorageGrp.activeSelf);
		Assert.Equal("Unloading here (2)", cargo.unloadingStorageLbl.text);
		Assert.Equal(new[] { "ItemID_IRON x2" }, Icons(cargo.unloadingItemGridTfm));
		Assert.Equal("Loading (1)", cargo.loadingStorageLbl.text);
		Assert.Equal(new[] { "ItemID_STONE x1" }, Icons(cargo.loadingItemGridTfm));

		// Adding the destined stone moves it aboard: 4/10, an empty loading list with its empty
		// group shown, and a third icon type in the main grid.
		boat.storageData.AddItem(stone);
		Assert.Equal("4/10", cargo.capacityLbl.text);
		Assert.True(cargo.loadingEmptyGrp.activeSelf);
		Assert.Equal(("Loading (0)", "On board (4)"), (cargo.loadingStorageLbl.text, cargo.mainStorageLbl.text));
		Assert.Equal(3, Icons(cargo.mainItemGridTfm).Length);

		// After Close the panel no longer follows the boat, so undocking leaves the unloading
		// group as it was drawn.
		cargo.Close();
		boat.SetDockedPort(null);
		Assert.True(cargo.unloadingStorageGrp.activeSelf);

		// The next game starts with the panel closed.
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.SCENARIO_B), ScenarioDifficulty.NORMAL, false, null, 0);
		Assert.False(Panel.gameObject.activeSelf);
	}

	[Fact]
	public void J46_RouteStop_StatusJourneyMoveRemoveAndItemRules()
	{
		TestScene.PlayGame();
		// The boat is second in the harbour's queue, read as number 2 in line, and the current
		// stop's progress fill is expected at 0 while it queues.
		var harbour = new Building { typeId = BuildingID.Harbour, portData = new BuildingPortData() };
		var boat = new TransportBoat { targetPort = harbour, progress = 0.4f };
		// Three stops with uids 1 to 3 are all at the harbour. Only the first carries the sea
		// connection, and it is the boat's current stop.
		var stops = Enumerable.Range(1, 3).Select(uid => new VehicleStop { uid = uid, building = harbour }).ToList();
		VehicleStop stop = stops[0];
		var connection = new TransportConnection { type = TransportConnection.Type.SEA, uid = 7, start = harbour, end = harbour, cost = 4500 };
		stop.outgoingTransportConnections.Add(connection);
		boat.vehicleStops.AddRange(stops);
		boat.currentVehicleStop = stop;
		harbour.portData.queuedBoats.AddRange(new[] { new TransportBoat(), boat });
		PlaceAndClick(boat, 2, 6);
		var stopRows = Panel.vehicleStopsRowHolder.GetComponentsInChildren<EntityTransportVehicleStopsRowUI>();
		Assert.Equal(3, stopRows.Length);
		var row = stopRows[0];

		Assert.Equal(("A", "Harbour", "Queueing: number 2 in line"), (row.letterLbl.text, row.mainLbl.text, row.stopStatusLbl.text));
		Assert.Equal(0f, row.currentStopProgressImg.fillAmount);
		Assert.True(row.currentIndicatorGrp.activeSelf);
		// The journey time shows ? until the connection has a recorded cost.
		Assert.Equal("?", row.journeyTimeLbl.text);

		// Once recorded, the cost 4500 is expected as 1 minute 15 seconds. Docking with one iron
		// item that ends here reads unloading 1, loading 0.
		connection.hasRecordedCost = true;
		boat.storageData.storedItems.Add(Cargo(ItemID.IRON, harbour));
		boat.SetDockedPort(harbour);
		row.Refresh();
		Assert.Equal(("1 minute 15 seconds", "Docked: unloading 1, loading 0"), (row.journeyTimeLbl.text, row.stopStatusLbl.text));

		Func<EntityTransportVehicleStopsRowUI[]> Rows = () => Panel.vehicleStopsRowHolder.GetComponentsInChildren<EntityTransportVehicleStopsRowUI>();
		// Edit mode works on boat.modifyingVehicleStops and redraws the rows, so row references go
		// stale and Rows() is read again after each click.
		Panel.ClickModifyRoute(true);
		row = Rows()[0];
		// The first row offers no move up, and edit mode hides the journey time and status groups.
		Assert.Equal((false, true, true, false, false), (row.moveUpBtn.gameObject.activeSelf, row.moveDownBtn.gameObject.activeSelf, row.removeBtn.gameObject.activeSelf, row.journeyTimeGrp.activeSelf, row.stopStatusGrp.activeSelf));
		// Moving the first stop up leaves the order unchanged.
		row.ClickMoveUp();
		Assert.Equal(stops, boat.modifyingVehicleStops);
		Rows()[0].ClickMoveDown();
		Assert.Equal(new[] { 2, 1, 3 }, boat.modifyingVehicleStops.Select(s => s.uid));
		// The rows are drawn again in the edited order: the second row's stop is the first stop.
		Rows()[1].ClickMoveUp();
		Assert.Equal(stops, boat.modifyingVehicleStops);
		Rows()[0].ClickMoveDown();
		// The order is 2, 1, 3, so removing the third row drops uid 3. The test's stop, uid 1, is
		// now the second row with letter B.
		Rows()[2].ClickRemove();
		Assert.Equal(new[] { 2, 1 }, boat.modifyingVehicleStops.Select(s => s.uid));
		row = Rows()[1];
		Assert.Equal((2, "B"), (Rows().Length, row.letterLbl.text));

		var tooltip = GameUI.instance.uiTooltip2UI;
		Assert.True(row.defaultAllItemsGrp.activeSelf);
		row.defaultAllItemsRowUI.OnPointerEnter(null);
		Assert.Equal(("All Items", "All items are loaded and unloaded at this stop."), (tooltip.titleLbl.text, tooltip.bodyLbl.text));
		// Any item rule hides the All Items row. A coal blacklist except storage lights only the
		// storage image of the blacklist icons.
		stop.AddTransportRule(ItemID.COAL, TransportRuleType.BLACKLIST_EXCEPTSTORAGE);
		Assert.False(row.defaultAllItemsGrp.activeSelf);
		var ruleRow = row.itemRulesRowHolder.GetComponentsInChildren<EntityTransportConnectionRuleRowUI>().Single();
		Assert.Equal((false, true), (ruleRow.blacklistFullImg.activeSelf, ruleRow.blacklistStorageImg.activeSelf));
		ruleRow.OnPointerEnter(null);
		Assert.Equal("Coal is not loaded or unloaded at this stop, except for storage.", tooltip.bodyLbl.text);
		// Leaving the rule row closes the shared tooltip.
		ruleRow.OnPointerExit(null);
		Assert.False(tooltip.gameObject.activeSelf);

		// The side panel lists rules in the order they were added: coal, then iron.
		stop.AddTransportRule(ItemID.IRON, TransportRuleType.WHITELIST_FULL);
		row.ClickAddItemRule();
		Assert.Equal((boat, stop, true), (Panel.sidePanelBoat, Panel.sidePanelVehicleStop, Panel.isSidePanelModifying));
		var itemRuleRows = Panel.selectVehicleStopTransportRulesSidePanelGrp.GetComponentsInChildren<EntityTransportConnectionItemRuleRowUI>();
		Assert.Equal(new[] { "Coal", "Iron" }, itemRuleRows.Select(itemRow => itemRow.mainLbl.text));
		var itemRuleRow = itemRuleRows[1];
		itemRuleRow.OnPointerEnter(null);
		Assert.Equal(("Iron", "Only allowed items such as Iron are loaded or unloaded at this stop."), (tooltip.titleLbl.text, tooltip.bodyLbl.text));
		// Removing the only whitelisted item leaves allowedFullItemTypeIds null. Both the side
		// panel and the stop row drop back to the coal rule alone.
		itemRuleRow.ClickRemove();
		Assert.Null(stop.allowedFullItemTypeIds);
		Assert.Equal(new[] { "Coal" }, Panel.selectVehicleStopTransportRulesSidePanelGrp.GetComponentsInChildren<EntityTransportConnectionItemRuleRowUI>().Select(itemRow => itemRow.mainLbl.text));
		Assert.Single(row.itemRulesRowHolder.GetComponentsInChildren<EntityTransportConnectionRuleRowUI>());

		var connectionRow = Panel.connectionsRowHolder.GetComponentsInChildren<EntityTransportConnectionsRowUI>().Single();
		// Both ends of the connection are the harbour, so start and end print the same.
		Assert.Equal("SEA 7: 0 -> 0", connectionRow.nameLabel.text);

		// Ending the edit gives the boat its new route, shown without the edit buttons.
		Panel.ClickModifyRoute(false);
		Assert.Equal(new[] { 2, 1 }, boat.vehicleStops.Select(s => s.uid));
		stopRows = Panel.vehicleStopsRowHolder.GetComponentsInChildren<EntityTransportVehicleStopsRowUI>();
		Assert.Equal((2, false), (stopRows.Length, stopRows.Any(r => r.moveGrp.activeSelf || r.removeBtn.gameObject.activeSelf)));
	}
}

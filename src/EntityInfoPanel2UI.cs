using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel about the selected entity, with its side panels; the tutorial may keep it from being
/// closed.
/// </summary>
public class EntityInfoPanel2UI : CorePanelUI
{
	public Button closeBtn;
	public TextMeshProUGUI titleLbl;

	[Header("Sub Panels")]
	public EntityBuildingProductionStatsUI productionStatsUI;
	public EntityInfoSelectMarketContractSidePanelUI selectMarketContractSidePanelUI;
	public EntityTransportBoatStorageUI boatStorageUI;
	public Transform vehicleStopsRowHolder;
	public Transform connectionsRowHolder;
	public Entity entity;

	[Header("Vehicle Stop Transport Rules")]
	public GameObject selectVehicleStopTransportRulesSidePanelGrp;
	/// <summary>
	/// What the side panel adds rules to: the boat's or the train's stop, in the route as it is or
	/// as it is being edited.
	/// </summary>
	public TransportBoat sidePanelBoat;
	public bool isSidePanelModifying;
	public VehicleStop sidePanelVehicleStop;

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Opens for the entity with the parts that fit it: a building's productivity, the market
	/// contracts a trade terminal can take, a boat's cargo, route stops and their connections.
	/// </summary>
	public void Open(Entity entity)
	{
		CloseSubPanels();
		this.entity = entity;
		titleLbl.text = entity.GetName();
		Building building = entity as Building;
		TransportBoat boat = entity as TransportBoat;
		AssetPoolManager pool = ResourceSingleton<AssetPoolManager>.Instance;
		if (building != null && building.productionData != null)
		{
			productionStatsUI.Init(building);
		}
		if (building != null && building.tradeTerminalData != null)
		{
			selectMarketContractSidePanelUI.gameObject.SetActive(true);
			foreach (MarketContract marketContract in Game.instance.marketData.activeContracts)
			{
				foreach (RunningCost runningCost in marketContract.runningCosts)
				{
					EntityInfoSelectMarketContractRunningCostRowUI row = pool.Get<EntityInfoSelectMarketContractRunningCostRowUI>();
					row.Init(selectMarketContractSidePanelUI, building, marketContract, runningCost);
					row.Activate(selectMarketContractSidePanelUI.transform);
				}
			}
		}
		if (boat != null)
		{
			boatStorageUI.Init(boat);
			DrawVehicleStops(boat, false);
		}
		Activate();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The boat's stop rows, each with its outgoing connections; in a route edit the edited stops,
	/// with their move and remove buttons, drawn again after each move or remove.
	/// </summary>
	public void DrawVehicleStops(TransportBoat boat, bool isModifying)
	{
		AssetPoolManager pool = ResourceSingleton<AssetPoolManager>.Instance;
		pool.ResetItems<EntityTransportVehicleStopsRowUI>();
		pool.ResetItems<EntityTransportConnectionsRowUI>();
		List<VehicleStop> vehicleStops = isModifying ? boat.modifyingVehicleStops : boat.vehicleStops;
		for (int i = 0; i < vehicleStops.Count; i++)
		{
			EntityTransportVehicleStopsRowUI row = pool.Get<EntityTransportVehicleStopsRowUI>();
			row.Init(boat, null, vehicleStops[i], i, vehicleStops.Count, i == vehicleStops.Count - 1, false);
			row.SetModifying(isModifying);
			row.Refresh();
			row.Activate(vehicleStopsRowHolder);
			foreach (TransportConnection transportConnection in vehicleStops[i].outgoingTransportConnections)
			{
				EntityTransportConnectionsRowUI connectionRow = pool.Get<EntityTransportConnectionsRowUI>();
				connectionRow.Init(transportConnection);
				connectionRow.Refresh();
				connectionRow.Activate(connectionsRowHolder);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	public override void Close()
	{
		CloseSubPanels();
		entity = null;
		base.Close();
	}

	//---------------------------------------------------------------------------------------------------
	void CloseSubPanels()
	{
		productionStatsUI.Close();
		boatStorageUI.Close();
		selectMarketContractSidePanelUI.gameObject.SetActive(false);
		selectVehicleStopTransportRulesSidePanelGrp.SetActive(false);
		AssetPoolManager pool = ResourceSingleton<AssetPoolManager>.Instance;
		pool.ResetItems<EntityInfoSelectMarketContractRunningCostRowUI>();
		pool.ResetItems<EntityTransportVehicleStopsRowUI>();
		pool.ResetItems<EntityTransportConnectionsRowUI>();
		pool.ResetItems<EntityTransportConnectionItemRuleRowUI>();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Starts editing the boat's route from its stops, the stop rows offering move and remove; ending
	/// it gives the boat the edited stops and shows them.
	/// </summary>
	public void ClickModifyRoute(bool isOn)
	{
		TransportBoat boat = (TransportBoat)entity;
		if (isOn)
		{
			boat.modifyingVehicleStops = new List<VehicleStop>(boat.vehicleStops);
		}
		else
		{
			boat.vehicleStops = new List<VehicleStop>(boat.modifyingVehicleStops);
		}
		DrawVehicleStops(boat, isOn);
	}

	//---------------------------------------------------------------------------------------------------
	public void SetCloseable(bool isCloseable)
	{
		closeBtn.gameObject.SetActive(isCloseable);
	}

	//---------------------------------------------------------------------------------------------------
	public void OpenSelectVehicleStopTransportRulesSidePanel(TransportBoat boat, Train train, bool isModifying, VehicleStop vehicleStop)
	{
		sidePanelBoat = boat;
		isSidePanelModifying = isModifying;
		sidePanelVehicleStop = vehicleStop;
		selectVehicleStopTransportRulesSidePanelGrp.SetActive(true);
		// The stop's rules, each with its remove button.
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<EntityTransportConnectionItemRuleRowUI>();
		var ruleSets = new Dictionary<TransportRuleType, HashSet<ItemID>>
		{
			{ TransportRuleType.BLACKLIST_FULL, vehicleStop.bannedFullItemTypeIds },
			{ TransportRuleType.BLACKLIST_EXCEPTSTORAGE, vehicleStop.bannedExceptStorageItemTypeIds },
			{ TransportRuleType.WHITELIST_FULL, vehicleStop.allowedFullItemTypeIds ?? new HashSet<ItemID>() },
			{ TransportRuleType.WHITELIST_ONLY_STORAGE, vehicleStop.allowedOnlyStorageItemTypeIds ?? new HashSet<ItemID>() },
		};
		foreach (KeyValuePair<TransportRuleType, HashSet<ItemID>> ruleSet in ruleSets)
		{
			foreach (ItemID itemTypeId in ruleSet.Value)
			{
				EntityTransportConnectionItemRuleRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<EntityTransportConnectionItemRuleRowUI>();
				row.Init(new TransportConnectionRule { type = ruleSet.Key, itemTypeId = itemTypeId, vehicleStop = vehicleStop });
				row.Activate(selectVehicleStopTransportRulesSidePanelGrp.transform);
			}
		}
	}
}

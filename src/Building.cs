using System.Collections.Generic;

public class Building : Structure, ISerialisable
{
	public enum Category
	{
	}

	public enum State
	{
		UNDER_DESTRUCTION_1,
		TEMPORARY,
	}

	public BuildingID typeId;
	public State state;
	public BuildingConstructionData constructionData;
	public BuildingDeconstructionData deconstructionData;
	public BuildingAlliedTradeTerminalData alliedTradeTerminalData;
	public BuildingProductionData productionData;
	public BuildingTradeTerminalData tradeTerminalData;
	public BuildingPortData portData;
	public BuildingPriorityLayersData priorityLayersData;
	public BuildingPortExpeditionData portExpeditionData;
	public List<EntityDataComponent> dataComponents = new List<EntityDataComponent>();
	public List<Unit> workerUnits = new List<Unit>();
	/// <summary>
	/// How many flags connect the building to the road network.
	/// </summary>
	public int flagCount;
	public List<TransportConnection> incomingTransportConnections = new List<TransportConnection>();
	public List<TransportConnection> outgoingTransportConnections = new List<TransportConnection>();
	/// <summary>
	/// Where the building stands, as read from a save, until OnPostDeserialise finds the layer.
	/// </summary>
	FloorTileLayerRef ppMainBaseLayerRef;

	/// <summary>
	/// A building keeps its construction data until it is built.
	/// </summary>
	public bool IsUnderConstruction()
	{
		return constructionData != null;
	}

	public bool IsUnderDeconstruction()
	{
		return deconstructionData != null;
	}

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.BUILDING; }
	}

	protected override int typeIdValue
	{
		get { return (int)typeId; }
	}

	/// <summary>
	/// The name without its age.
	/// </summary>
	public string GetShortName()
	{
		return Lexicon.GetName(typeId);
	}

	public override string GetStatus()
	{
		return Lexicon.GetLocalizedText(IsUnderConstruction() ? "Status_UnderConstruction" : IsIdle() ? "Status_Idle" : "Status_Working");
	}

	public T GetDataComponent<T>() where T : EntityDataComponent
	{
		return dataComponents.Find(component => component is T) as T;
	}

	public Unit GetWorkerUnit()
	{
		return workerUnits.Count > 0 ? workerUnits[0] : null;
	}

	/// <summary>
	/// Idle while every worker sleeps, waiting for work.
	/// </summary>
	public bool IsIdle()
	{
		return workerUnits.TrueForAll(worker => worker.isSleeping);
	}

	/// <summary>
	/// Wakes the sleeping workers so that they look for work again.
	/// </summary>
	public void ForceIdleCheck()
	{
		foreach (Unit worker in workerUnits)
		{
			worker.isSleeping = false;
		}
	}

	public void ForceWorkerIdleCheck()
	{
		ForceIdleCheck();
	}

	public void CheckForIdleWorkerUnits()
	{
		ForceIdleCheck();
	}

	public void AddIncomingTransportConnection(TransportConnection transportConnection)
	{
		incomingTransportConnections.Add(transportConnection);
	}

	public void AddOutgoingTransportConnection(TransportConnection transportConnection)
	{
		outgoingTransportConnections.Add(transportConnection);
	}

	/// <summary>
	/// A building is saved as its uid, type, place and whether it is still being built.
	/// </summary>
	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(uid, buffer, offset);
		offset = DataEncoder.Encode(typeId, buffer, offset);
		offset = DataEncoder.EncodeFloorTileLayer(occupierData.mainBaseLayer, buffer, offset);
		return DataEncoder.Encode(IsUnderConstruction(), buffer, offset);
	}

	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out uid, buffer, offset);
		offset = DataEncoder.Decode(out typeId, buffer, offset);
		offset = DataEncoder.DecodeFloorTileLayer(out ppMainBaseLayerRef, buffer, offset);
		bool isUnderConstruction;
		offset = DataEncoder.Decode(out isUnderConstruction, buffer, offset);
		constructionData = isUnderConstruction ? new BuildingConstructionData() : null;
		return offset;
	}

	/// <summary>
	/// Stands the building on its layer again and puts it back in the game under its uid.
	/// </summary>
	public void OnPostDeserialise()
	{
		if (ppMainBaseLayerRef != null)
		{
			Game.instance.AddEntityOnLayer(this, Game.instance.floorData.GetFloorTile(ppMainBaseLayerRef.coord).layers[ppMainBaseLayerRef.layerIndex]);
		}
		else
		{
			Game.instance.AddEntity(this);
		}
	}
}

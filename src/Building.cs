using System.Collections.Generic;

public class Building : Structure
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
	public BuildingConstructionData constructionData;
	public BuildingDeconstructionData deconstructionData;
	public BuildingAlliedTradeTerminalData alliedTradeTerminalData;
	public BuildingProductionData productionData;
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
}

using System.Collections.Generic;

/// <summary>
/// A port's data: the boats waiting their turn to dock, first in line first.
/// </summary>
public class BuildingPortData
{
	public List<TransportBoat> queuedBoats = new List<TransportBoat>();

	/// <summary>
	/// The boat's place in the queue from 0; -1 when it is not queueing here.
	/// </summary>
	public int GetQueuePosition(TransportBoat boat)
	{
		return queuedBoats.IndexOf(boat);
	}
}

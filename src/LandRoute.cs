using System.Collections.Generic;

/// <summary>
/// A road or path laid on the floor between flags.
/// </summary>
public class LandRoute : Structure
{
	public enum RouteType
	{
	}

	public LandRouteID typeId;
	/// <summary>
	/// The road's connection at each of its end flags.
	/// </summary>
	public Dictionary<Flag, RoadConnection> flagTransportConnectionDict = new Dictionary<Flag, RoadConnection>();

	public void AssignTransportConnection(Flag flag, RoadConnection roadConnection)
	{
		flagTransportConnectionDict[flag] = roadConnection;
	}
}

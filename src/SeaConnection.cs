/// <summary>
/// A sea route from one port to another, sailed by the boats that stop there.
/// </summary>
public class SeaConnection : TransportConnection
{
	public VehicleStop vehicleStop;

	public SeaConnection()
	{
		type = Type.SEA;
	}

	public Building startPort
	{
		get { return GetStartBuilding(); }
		set { start = value; }
	}

	public Building endPort
	{
		get { return GetEndBuilding(); }
		set { end = value; }
	}
}

/// <summary>
/// A railway from one station to another, run by the trains that stop there.
/// </summary>
public class TrackConnection : TransportConnection
{
	public VehicleStop vehicleStop;

	public TrackConnection()
	{
		type = Type.TRACK;
	}

	public Building startStation
	{
		get { return GetStartBuilding(); }
		set { start = value; }
	}

	public Building endStation
	{
		get { return GetEndBuilding(); }
		set { end = value; }
	}
}

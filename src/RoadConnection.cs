/// <summary>
/// A road between two flags.
/// </summary>
public class RoadConnection : TransportConnection
{
	public LandRoute road;

	public RoadConnection()
	{
		type = Type.ROAD;
	}
}

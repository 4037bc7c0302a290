public class LandRoute
{
	public enum RouteType
	{
	}
}

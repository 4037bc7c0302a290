/// <summary>
/// Kinds of road.
/// </summary>
public static class LandRouteExtensions
{
	/// <summary>
	/// Whether a road or path is laid: every kind but _None.
	/// </summary>
	public static bool IsPath(this LandRouteID landRouteTypeId)
	{
		return landRouteTypeId != LandRouteID._None;
	}
}

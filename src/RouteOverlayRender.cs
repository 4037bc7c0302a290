using System.Collections.Generic;

/// <summary>
/// A route drawn over the floor, coloured by its type.
/// </summary>
public class RouteOverlayRender
{
	public enum Type
	{
		ITEM_ROUTE_ALL_GOOD,
		ITEM_ROUTE_ALL_ALERT,
		ITEM_ROUTE_ALL_WARNING,
	}

	public int id;
	public Type type;
	public List<FloorTileLayerDirectionsItem> items;
	public float width;
}

using System.Collections.Generic;

/// <summary>
/// Keeps the routes drawn over the floor, each under the id DrawOverlay gives.
/// </summary>
public class RouteOverlayRenderManager
{
	public Dictionary<int, RouteOverlayRender> overlays = new Dictionary<int, RouteOverlayRender>();
	int lastId;

	/// <summary>
	/// Draws the route, copying its steps; the id clears it.
	/// </summary>
	public int DrawOverlay(RouteOverlayRender.Type type, List<FloorTileLayerDirectionsItem> items, float width)
	{
		var overlay = new RouteOverlayRender { id = ++lastId, type = type, items = new List<FloorTileLayerDirectionsItem>(items), width = width };
		overlays[overlay.id] = overlay;
		return overlay.id;
	}

	public void ClearById(int id)
	{
		overlays.Remove(id);
	}
}

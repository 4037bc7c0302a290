using UnityEngine;

/// <summary>
/// What draws the floor: the floras on it, and the overlays over it.
/// </summary>
public class FloorRender : BaseMonoBehaviour
{
	public Transform floras;
	public RouteOverlayRenderManager routeOverlayRenderManager = new RouteOverlayRenderManager();
	public HighlightOverlayRenderManager highlightOverlayRenderManager = new HighlightOverlayRenderManager();
}

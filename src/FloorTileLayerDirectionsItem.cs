/// <summary>
/// One step of a route over the floor: the tile it is on.
/// </summary>
public class FloorTileLayerDirectionsItem
{
	public FloorIntVector2 coord;
	public int layerIndex;
}

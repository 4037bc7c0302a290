/// <summary>
/// One step of a route over the floor: the tile it is on and the way to the next.
/// </summary>
public class FloorTileLayerDirectionsItem
{
	public FloorIntVector2 coord;
	public int layerIndex;
	/// <summary>
	/// The step to the next tile; zero at the end.
	/// </summary>
	public FloorIntVector2 direction;
}

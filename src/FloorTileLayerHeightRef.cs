/// <summary>
/// A layer and the four corner heights (TL, TR, BL, BR) a sculpt gives it.
/// </summary>
public class FloorTileLayerHeightRef
{
	public FloorTileLayerRef layerRef;
	public int[] cornerHeights;
}

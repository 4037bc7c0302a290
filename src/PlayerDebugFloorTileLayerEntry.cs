/// <summary>
/// Pairs a floor tile layer reference with an occupier uid.
/// </summary>
public class PlayerDebugFloorTileLayerEntry
{
	public FloorTileLayerRef layerRef;
	public int occupierUId;
}

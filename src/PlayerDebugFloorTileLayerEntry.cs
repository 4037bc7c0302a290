public class PlayerDebugFloorTileLayerEntry
{
}

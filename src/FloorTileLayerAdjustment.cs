/// <summary>
/// Declares the FloorTileLayerAdjustment class, which has no members of its own.
/// </summary>
public class FloorTileLayerAdjustment
{
}

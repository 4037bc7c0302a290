/// <summary>
/// Holds no fields or methods, so its instances carry no state or behaviour.
/// </summary>
public class AutoAdjustLandRouteFloorTileLayerCorner
{
}

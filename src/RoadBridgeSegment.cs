/// <summary>
/// One tile of a road bridge.
/// </summary>
public class RoadBridgeSegment : Structure
{
	public RoadBridge parentRoadBridge;

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.ROAD_BRIDGE_SEGMENT; }
	}
}

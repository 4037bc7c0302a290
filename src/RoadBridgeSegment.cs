public class RoadBridgeSegment
{
}

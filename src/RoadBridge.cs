public class RoadBridge
{
}

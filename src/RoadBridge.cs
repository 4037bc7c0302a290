/// <summary>
/// A bridge that carries a road across water, made of segments.
/// </summary>
public class RoadBridge : Structure
{
}

/// <summary>
/// A class with nothing declared in it.
/// </summary>
public class TunnelSegment
{
}

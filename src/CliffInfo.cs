/// <summary>
/// A kind of cliff the map editor can place.
/// </summary>
public class CliffInfo
{
}

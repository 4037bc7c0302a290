/// <summary>
/// Declares the FloorDirection enum; no values are listed in it.
/// </summary>
public enum FloorDirection
{
}

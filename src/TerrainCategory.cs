/// <summary>
/// Declares no named values; the default is zero.
/// </summary>
public enum TerrainCategory
{
}

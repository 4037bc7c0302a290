/// <summary>
/// Declares the BiomeId enum; no values are listed in it.
/// </summary>
public enum BiomeId
{
}

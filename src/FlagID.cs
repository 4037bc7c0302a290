/// <summary>
/// Declares the FlagID enum; no values are listed in it.
/// </summary>
public enum FlagID
{
}

/// <summary>
/// Declares the EntityDirtyType enum; no values are listed in it.
/// </summary>
public enum EntityDirtyType
{
}

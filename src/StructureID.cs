/// <summary>
/// Only Pier is declared, as value 0 and the default.
/// </summary>
public enum StructureID
{
	Pier,
}

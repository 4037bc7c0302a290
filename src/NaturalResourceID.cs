/// <summary>
/// _NONE is 0; _HIDDEN sits between STONE and COAL, at value 2.
/// </summary>
public enum NaturalResourceID
{
	_NONE,
	STONE,
	_HIDDEN,
	COAL,
	IRON_ORE,
}

/// <summary>
/// Only _None is declared, as value 0 and the default.
/// </summary>
public enum LandRouteID
{
	_None,
}

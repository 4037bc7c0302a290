/// <summary>
/// Lists animal types; _NONE is 0, so it is also the default value.
/// </summary>
public enum AnimalID
{
	_NONE,
}

/// <summary>
/// Lists the ages with _NONE first, so a default-initialised Age is _NONE, followed by LEVEL_1 to
/// LEVEL_4.
/// </summary>
public enum Age
{
	_NONE,
	LEVEL_1,
	LEVEL_2,
	LEVEL_3,
	LEVEL_4,
}

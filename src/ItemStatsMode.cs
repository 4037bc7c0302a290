/// <summary>
/// _NONE is value 0, so an unset mode reads as _NONE.
/// </summary>
public enum ItemStatsMode
{
	_NONE,
	LAST_YEAR,
	LAST_MONTH,
	LAST_WEEK,
	LAST_DAY,
}

/// <summary>
/// Lists colour ranges; SNOW is 0, so it is also the default value.
/// </summary>
public enum ColourRangeID
{
	SNOW,
	GREEN,
	GREY,
}

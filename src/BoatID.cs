/// <summary>
/// Lists boat types; Clipper is 0, so it is also the default value.
/// </summary>
public enum BoatID
{
	Clipper,
}

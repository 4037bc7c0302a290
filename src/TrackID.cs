/// <summary>
/// An enum with no named values declared; the default is zero.
/// </summary>
public enum TrackID
{
}

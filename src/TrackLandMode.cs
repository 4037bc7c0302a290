/// <summary>
/// Empty enum without named values; its default is zero.
/// </summary>
public enum TrackLandMode
{
}

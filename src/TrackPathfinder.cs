/// <summary>
/// Route search across a game. It keeps nothing between searches yet, so there is nothing to
/// forget when a game ends.
/// </summary>
public static class TrackPathfinder
{
	public static void Clear()
	{
	}
}

/// <summary>
/// One score on a leaderboard: who, the score as the server keeps it, and the rank.
/// </summary>
public class HighScoreEntry
{
	public string Name;
	public string Score;
	public int Rank;
}

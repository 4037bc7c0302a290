/*
 * Fills a leaderboard row with rank, name and score; the score string is parsed to an integer and
 * shown as game time.
 */
using TMPro;

/// <summary>
/// One row of a map's leaderboard.
/// </summary>
public class PlayScenario3WindowRankingEntryUI : AssetPoolItem
{
	public TextMeshProUGUI rankLbl;
	public TextMeshProUGUI nameLbl;
	public TextMeshProUGUI scoreLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(int rank, HighScoreEntry entry)
	{
		rankLbl.text = rank.ToString();
		nameLbl.text = entry.Name;
		int score;
		// A score that fails to parse becomes 0.
		int.TryParse(entry.Score, out score);
		scoreLbl.text = score.FormatGameTime();
	}
}

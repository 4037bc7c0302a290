/// <summary>
/// The sandbox rules a running game changes, and how a frontier is ranked.
/// </summary>
public partial class Game
{
	/// <summary>
	/// Stored in frontierScoreMode as its number: the same order as RankingsWindow.FrontierScoreMode.
	/// </summary>
	public enum FrontierScoreMode
	{
		Time,
		Score,
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The game's fog follows the environment variable again.
	/// </summary>
	public void RefreshAllFogOfWar()
	{
		environmentVariables.Apply();
	}

	//---------------------------------------------------------------------------------------------------
	public void ChangeMarketEnabled(bool isEnabled)
	{
		isMarketEnabled = isEnabled;
	}
}

/// <summary>
/// The codex's figures for players and what they own.
/// </summary>
public class CodexPlayerInfo
{
	/// <summary>
	/// How many times a day a building's production is recorded.
	/// </summary>
	public int buildingProductionRecordsPerDay;
}

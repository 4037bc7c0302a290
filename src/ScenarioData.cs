/// <summary>
/// The scenario a game is played on, and how hard.
/// </summary>
public class ScenarioData
{
	public ScenarioID scenarioId = ScenarioID._NO_SCENARIO;
	public ScenarioDifficulty difficulty;
	public bool isMilitary;

	/// <summary>
	/// Only military scenarios keep a difficulty of their own.
	/// </summary>
	public bool IsMilitary()
	{
		return isMilitary;
	}
}

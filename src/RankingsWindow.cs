using System.Collections;
using MiroRix.UI;

/// <summary>
/// What rankings to show: a frontier's, a custom map's or a campaign mission's.
/// </summary>
public class RankingsWindowParams : WindowParams
{
	public string frontierId;
	public RankingsWindow.FrontierScoreMode frontierScoreMode;
	public ulong customMapId;
	public ScenarioID scenarioId;
	public string presetTitle;
}

/// <summary>
/// The rankings window, opened with the rankings it is to show.
/// </summary>
public class RankingsWindow : ProjectRomeWindow
{
	public enum FrontierScoreMode
	{
		BEST_TIME,
		SCORE,
	}

	public RankingsWindowParams rankingsParams;

	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessOpen(WindowParams parameters)
	{
		rankingsParams = (RankingsWindowParams)parameters;
		return base.ProcessOpen(parameters);
	}
}

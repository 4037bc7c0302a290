/// <summary>
/// The mission goal panel for domination; the info panel hides it and lists domination goals as
/// rows.
/// </summary>
public class GameScenarioPanelDominationUI : CorePanelUI
{
}

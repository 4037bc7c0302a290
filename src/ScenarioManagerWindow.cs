using MiroRix.UI;

/// <summary>
/// The main menu's list of the user's own scenarios; other windows only open it.
/// </summary>
public class ScenarioManagerWindow : ProjectRomeWindow
{
}

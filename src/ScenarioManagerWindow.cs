using MiroRix.UI;

/// <summary>
/// The main menu's list of the user's own scenarios; src only opens it.
/// </summary>
public class ScenarioManagerWindow : ProjectRomeWindow
{
}

using MiroRix.UI;

/// <summary>
/// The list of a hosted game's victory-condition groups, opened again after a condition is edited;
/// its own content is not part of this source.
/// </summary>
public class ManageVictoryConditionsWindow : ProjectRomeWindow
{
}

using MiroRix.UI;

/// <summary>
/// Opened by other windows; its own content is not part of this source.
/// </summary>
public class OptionsWindow : ProjectRomeWindow
{
}

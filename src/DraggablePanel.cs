/// <summary>
/// An in-game panel the player can drag about the screen.
/// </summary>
public class DraggablePanel : CorePanelUI
{
}

/// <summary>
/// A player a scenario is made for: its colour, and where it starts.
/// </summary>
public class ScenarioPlayer
{
	public PlayerColourId colourId;
	public FloorIntVector2 startCoord;
}

/// <summary>
/// A floor coordinate with a colour, plus two empty nested enums.
/// </summary>
public class PlayerFixedOverlayCoordEntry
{
	public enum ColourType
	{
	}

	public enum DisplayType
	{
	}

	public FloorIntVector2 coord;
	public UnityEngine.Color colour;
}

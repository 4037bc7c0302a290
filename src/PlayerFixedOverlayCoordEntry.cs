public class PlayerFixedOverlayCoordEntry
{
	public enum ColourType
	{
	}

	public enum DisplayType
	{
	}
}

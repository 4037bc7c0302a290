/// <summary>
/// Holds SculptMode: CORNER is value 0, then SIDE_SNAP and SIDE.
/// </summary>
public class InputSculptState
{
	public enum SculptMode
	{
		CORNER,
		SIDE_SNAP,
		SIDE,
	}
}

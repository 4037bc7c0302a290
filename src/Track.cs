/// <summary>
/// Holds only a nested State enum that declares no values.
/// </summary>
public class Track
{
	public enum State
	{
	}
}

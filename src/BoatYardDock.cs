/// <summary>
/// Scopes the State enum, so code names it BoatYardDock.State.
/// </summary>
public class BoatYardDock
{
	public enum State
	{
	}
}

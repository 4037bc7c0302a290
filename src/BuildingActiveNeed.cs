/// <summary>
/// Scopes the State enum, so code names it BuildingActiveNeed.State.
/// </summary>
public class BuildingActiveNeed
{
	public enum State
	{
	}
}

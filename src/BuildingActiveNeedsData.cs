/// <summary>
/// Scopes the SatisfactionState enum under BuildingActiveNeedsData.
/// </summary>
public class BuildingActiveNeedsData
{
	public enum SatisfactionState
	{
	}
}

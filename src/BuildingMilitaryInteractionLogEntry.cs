/// <summary>
/// Scopes the Type enum under BuildingMilitaryInteractionLogEntry.
/// </summary>
public class BuildingMilitaryInteractionLogEntry
{
	public enum Type
	{
	}
}

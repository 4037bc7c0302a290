/// <summary>
/// Scopes the ProductionState enum under BuildingBoatyardDocksData.
/// </summary>
public class BuildingBoatyardDocksData
{
	public enum ProductionState
	{
	}
}

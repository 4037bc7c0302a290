/// <summary>
/// Scopes the LimitedReason and Type enums, so other code names them as
/// AI2BuildingPlacementSpec.LimitedReason and AI2BuildingPlacementSpec.Type.
/// </summary>
public class AI2BuildingPlacementSpec
{
	public enum LimitedReason
	{
	}

	public enum Type
	{
	}
}

/// <summary>
/// Scopes the AttackState, CaptureState and RepairState enums under BuildingMilitaryData.
/// </summary>
public class BuildingMilitaryData
{
	public enum AttackState
	{
	}

	public enum CaptureState
	{
	}

	public enum RepairState
	{
	}
}

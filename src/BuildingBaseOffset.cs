/// <summary>
/// Holds an offset's floor coord and scopes the AutoAdjustType and Type enums.
/// </summary>
public class BuildingBaseOffset
{
	public FloorIntVector2 coord;

	public enum AutoAdjustType
	{
	}

	public enum Type
	{
	}
}

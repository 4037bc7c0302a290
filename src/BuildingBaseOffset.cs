public class BuildingBaseOffset
{
	public enum AutoAdjustType
	{
	}

	public enum Type
	{
	}
}

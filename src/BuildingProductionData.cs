public class BuildingProductionData
{
	public enum State
	{
	}
}

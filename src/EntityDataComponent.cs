public class EntityDataComponent
{
	public enum TypeID
	{
		WaterContent_Fish_Provider,
	}
}

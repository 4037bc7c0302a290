/// <summary>
/// A part of an entity's data that only some entities have, found with GetDataComponent.
/// </summary>
public class EntityDataComponent
{
	public enum TypeID
	{
		WaterContent_Fish_Provider,
	}
}

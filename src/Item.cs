/// <summary>
/// An item lying in the world or carried, on its way to a building.
/// </summary>
public class Item : Entity
{
	public ItemID typeId;
	public Building destinationBuilding;

	protected override int typeIdValue
	{
		get { return (int)typeId; }
	}

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.RESOURCE; }
	}

	public enum Category
	{
		_NONE,
		WATER,
	}

	public enum PositionChangeMode
	{
	}
}

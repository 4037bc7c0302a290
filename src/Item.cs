/// <summary>
/// An item lying in the world or carried, on its way to a building.
/// </summary>
public class Item : Entity
{
	public ItemID typeId;
	public Building destinationBuilding;
	/// <summary>
	/// The link the item takes next on its way; null when it has none.
	/// </summary>
	public TransportConnection nextTransportConnection;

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

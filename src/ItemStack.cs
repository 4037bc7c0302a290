/// <summary>
/// A quantity of one kind of item.
/// </summary>
public class ItemStack : ISerialisable
{
	public ItemID itemTypeId;
	public int quantity;

	public ItemStack()
	{
	}

	public ItemStack(ItemID itemTypeId, int quantity)
	{
		this.itemTypeId = itemTypeId;
		this.quantity = quantity;
	}

	/// <summary>
	/// Writes the type id, then the quantity, and returns the offset after both; Deserialise must
	/// read in this same order.
	/// </summary>
	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(itemTypeId, buffer, offset);
		return DataEncoder.Encode(quantity, buffer, offset);
	}

	/// <summary>
	/// Reads both fields back in Serialise's order and returns the next offset.
	/// </summary>
	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out itemTypeId, buffer, offset);
		return DataEncoder.Decode(out quantity, buffer, offset);
	}
}

/// <summary>
/// A kind of deposit, and the item mining it gives.
/// </summary>
public class NaturalResourceInfo : EntityInfo
{
	public NaturalResourceID typeId;
	public ItemID itemTypeId;

	public override string GetName()
	{
		return typeId.ToName();
	}
}

/// <summary>
/// A kind of item.
/// </summary>
public class ResourceInfo : EntityInfo
{
	public ItemID typeId;

	public override string GetName()
	{
		return typeId.ToName();
	}
}

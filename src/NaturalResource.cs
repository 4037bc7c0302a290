public class NaturalResource : Entity
{
	public NaturalResourceID typeId;
	public int amount;
	/// <summary>
	/// The group of deposits it belongs to; -1 for none.
	/// </summary>
	public int groupId = -1;

	protected override int typeIdValue
	{
		get { return (int)typeId; }
	}

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.NATURAL_RESOURCE; }
	}
}

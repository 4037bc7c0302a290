public class WaterContent : Environment
{
	public WaterContentID typeId;
	/// <summary>
	/// The shoal it belongs to; -1 for none.
	/// </summary>
	public int groupId = -1;

	protected override int typeIdValue
	{
		get { return (int)typeId; }
	}

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.WATER_CONTENT; }
	}
}

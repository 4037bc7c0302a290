/// <summary>
/// A kind of water content, such as a shoal of fish, and what it provides.
/// </summary>
public class WaterContentInfo : EntityInfo
{
	public WaterContentID typeId;
	public bool isAvailable;
	public WaterContentFishProviderDataInfo fishProvider;

	/// <summary>
	/// The info of one of its data components; null when it has none of that id.
	/// </summary>
	public T GetCompInfo<T>(EntityDataComponent.TypeID typeId) where T : class
	{
		return typeId == EntityDataComponent.TypeID.WaterContent_Fish_Provider ? fishProvider as T : null;
	}

	public override string GetName()
	{
		return typeId.ToName();
	}
}

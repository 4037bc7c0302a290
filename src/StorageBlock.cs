/// <summary>
/// One block of a building's storage.
/// </summary>
public class StorageBlock
{
	public int buildingUId;
	public int index;

	public StorageBlockRef GetRef()
	{
		return new StorageBlockRef(buildingUId, index);
	}
}

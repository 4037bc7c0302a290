/// <summary>
/// Names a storage block by its building's uid and its index in the building, for saving.
/// </summary>
public class StorageBlockRef : ISerialisable
{
	public int buildingUId;
	public int index;

	public StorageBlockRef()
	{
	}

	public StorageBlockRef(int buildingUId, int index)
	{
		this.buildingUId = buildingUId;
		this.index = index;
	}

	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(buildingUId, buffer, offset);
		return DataEncoder.Encode(index, buffer, offset);
	}

	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out buildingUId, buffer, offset);
		return DataEncoder.Decode(out index, buffer, offset);
	}
}

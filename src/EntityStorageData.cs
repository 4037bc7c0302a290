public class EntityStorageData
{
	public enum StorageType
	{
	}
}

/// <summary>
/// Its only member is a nested Type enum with no values.
/// </summary>
public class ItemGroupPreset
{
	public enum Type
	{
	}
}

/// <summary>
/// Holds two nested enums, SourceType and Type, neither with named values.
/// </summary>
public class ItemDemandBase
{
	public enum SourceType
	{
	}

	public enum Type
	{
	}
}

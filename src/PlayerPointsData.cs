/// <summary>
/// Only member: a nested Type enum with no declared values.
/// </summary>
public class PlayerPointsData
{
	public enum Type
	{
	}
}

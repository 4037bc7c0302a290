/// <summary>
/// Its only member is a nested Type enum declaring no values.
/// </summary>
public class Notification
{
	public enum Type
	{
	}
}

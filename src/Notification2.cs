public class Notification2
{
	public enum Type
	{
	}
}

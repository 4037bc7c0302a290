public class Flag
{
	public enum State
	{
	}
}

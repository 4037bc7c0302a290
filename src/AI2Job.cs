public class AI2Job
{
	public enum Type
	{
	}
}

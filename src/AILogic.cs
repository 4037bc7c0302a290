public class AILogic
{
	public enum JobType
	{
	}
}

public class AI2Job
{
	public FloorIntVector2 coord;
	public bool isDone;

	public enum Type
	{
	}
}

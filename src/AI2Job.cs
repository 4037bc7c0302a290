/// <summary>
/// Holds a job's floor coord and scopes its Type enum under AI2Job.
/// </summary>
public class AI2Job
{
	public FloorIntVector2 coord;

	public enum Type
	{
	}
}

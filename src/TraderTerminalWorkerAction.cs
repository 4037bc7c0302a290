/// <summary>
/// Contains only a nested Type enum with no members.
/// </summary>
public class TraderTerminalWorkerAction
{
	public enum Type
	{
	}
}

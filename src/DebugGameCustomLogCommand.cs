/// <summary>
/// Scopes the nested Entry class under DebugGameCustomLogCommand.
/// </summary>
public class DebugGameCustomLogCommand
{
	public class Entry
	{
	}
}

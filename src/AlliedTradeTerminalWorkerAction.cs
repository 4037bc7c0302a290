/// <summary>
/// Scopes the Type enum under AlliedTradeTerminalWorkerAction.
/// </summary>
public class AlliedTradeTerminalWorkerAction
{
	public enum Type
	{
	}
}

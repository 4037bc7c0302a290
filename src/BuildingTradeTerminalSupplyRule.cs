/// <summary>
/// Scopes the Type enum under BuildingTradeTerminalSupplyRule.
/// </summary>
public class BuildingTradeTerminalSupplyRule
{
	public enum Type
	{
	}
}

/// <summary>
/// Scopes the Type enum under BuildingTradeTerminalSellingRule.
/// </summary>
public class BuildingTradeTerminalSellingRule
{
	public enum Type
	{
	}
}

/// <summary>
/// Scopes the Type enum under BuildingTradeTerminalPurchaseOrder.
/// </summary>
public class BuildingTradeTerminalPurchaseOrder
{
	public enum Type
	{
	}
}

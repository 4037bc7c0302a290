/// <summary>
/// A withdrawal order that pairs an item type with an amount, and scopes its Type enum.
/// </summary>
public class BuildingAlliedTradeTerminalWithdrawalOrder
{
	public enum Type
	{
	}

	public ItemID itemTypeId;
	public int amount;
}

public class BuildingAlliedTradeTerminalWithdrawalOrder
{
	public enum Type
	{
	}

	public Type type;
	public ItemID itemTypeId;
	public int amount;
}

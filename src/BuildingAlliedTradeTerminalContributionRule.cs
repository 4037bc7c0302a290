public class BuildingAlliedTradeTerminalContributionRule
{
	public enum Type
	{
	}

	public Type type;
	public ItemID itemTypeId;
	public int amount;
}

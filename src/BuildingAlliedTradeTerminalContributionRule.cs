/// <summary>
/// A contribution rule that pairs an item type with an amount, and scopes its Type enum.
/// </summary>
public class BuildingAlliedTradeTerminalContributionRule
{
	public enum Type
	{
	}

	public ItemID itemTypeId;
	public int amount;
}

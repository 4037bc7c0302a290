/// <summary>
/// Something a market contract needs while it runs: a cost in an item, how much is needed and how
/// much has been given.
/// </summary>
public class RunningCost
{
	public ItemStack cost;
	public int amountNeeded;
	public int currentAmount;
}

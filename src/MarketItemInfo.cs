public class MarketItemInfo
{
	public enum AvailabilityType
	{
		Sell_Only,
		Buy_Only,
	}
}

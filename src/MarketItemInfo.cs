public class MarketItemInfo
{
	public AvailabilityType availabilityType;
	public float basePrice;

	public enum AvailabilityType
	{
		Sell_Only,
		Buy_Only,
	}
}

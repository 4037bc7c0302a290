/// <summary>
/// Availability and base price; Buy_And_Sell is value 0 and so the default.
/// </summary>
public class MarketItemInfo
{
	public AvailabilityType availabilityType;
	public float basePrice;

	public enum AvailabilityType
	{
		Buy_And_Sell,
		Sell_Only,
		Buy_Only,
	}
}

/// <summary>
/// One item on a game's market: its price now, and whether it can be bought, sold or both.
/// </summary>
public class MarketItemData
{
	public ItemID itemTypeId;
	public MarketItemInfo.AvailabilityType availabilityType;
	public float currentPrice;

	public void OnCreation(ItemID itemTypeId, MarketItemInfo info)
	{
		this.itemTypeId = itemTypeId;
		availabilityType = info.availabilityType;
		currentPrice = info.basePrice;
	}
}

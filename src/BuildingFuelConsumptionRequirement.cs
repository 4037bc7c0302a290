/// <summary>
/// The fuel a building burns, an item or a category of items, and how much a day.
/// </summary>
public class BuildingFuelConsumptionRequirement
{
	public ItemID itemTypeId = ItemID._NONE;
	public Item.Category itemCategory = Item.Category._NONE;
	public float usageRatePerDay;
}

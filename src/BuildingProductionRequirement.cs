/// <summary>
/// One input of a production: an item, a category of items, an animal, a deposit or a kind of
/// thing, and how many of it. The unused kinds are _NONE.
/// </summary>
public class BuildingProductionRequirement
{
	public ItemID itemTypeId = ItemID._NONE;
	public Item.Category itemCategory = Item.Category._NONE;
	public AnimalID animalTypeId = AnimalID._NONE;
	public NaturalResourceID naturalResourceTypeId = NaturalResourceID._NONE;
	public NaturalResourceID individualNaturalResourceTypeId = NaturalResourceID._NONE;
	public Game.MiscellaneousCategory miscCatTypeId = Game.MiscellaneousCategory._NONE;
	public int amount;
}

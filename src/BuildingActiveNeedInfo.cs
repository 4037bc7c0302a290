/// <summary>
/// A need of a residence: a category of items its people want.
/// </summary>
public class BuildingActiveNeedInfo
{
	public Item.Category itemCategory;
}

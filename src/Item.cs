public class Item
{
	public enum Category
	{
		_NONE,
		WATER,
	}

	public enum PositionChangeMode
	{
	}
}

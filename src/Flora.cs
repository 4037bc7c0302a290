public class Flora : Entity
{
	public enum Category
	{
		Tree,
		Rock,
		Decoration,
	}

	public enum ColourPaletteCategory
	{
		Rock,
		Flora,
	}

	public FloraID typeId;
}

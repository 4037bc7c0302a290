public class Flora : Environment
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


	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.FLORA; }
	}
}

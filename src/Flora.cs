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

	protected override int typeIdValue
	{
		get { return (int)typeId; }
	}


	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.FLORA; }
	}
}

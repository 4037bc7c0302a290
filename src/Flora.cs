/// <summary>
/// An Environment entity whose type is FLORA and whose typeIdValue is its FloraID. Scale defaults
/// to 1, and colour to the default Color.
/// </summary>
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
	public float scale = 1f;
	public UnityEngine.Color colour;

	protected override int typeIdValue
	{
		get { return (int)typeId; }
	}


	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.FLORA; }
	}
}

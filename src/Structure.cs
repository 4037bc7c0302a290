/// <summary>
/// An Entity whose type reports STRUCTURE, with a StructureID field.
/// </summary>
public class Structure : Entity
{
	public enum Category
	{
	}

	public enum State
	{
	}

	public StructureID typeId;

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.STRUCTURE; }
	}
}

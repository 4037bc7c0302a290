public class Structure : Entity
{
	public enum Category
	{
	}

	public enum State
	{
	}

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.STRUCTURE; }
	}
}

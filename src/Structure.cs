public class Structure : Entity
{
	public enum Category
	{
	}

	public enum State
	{
	}
}

public class Unit : Entity
{
	public enum State
	{
	}
}

/// <summary>
/// An entity of the natural world, such as a flora or a shoal of fish, that grows.
/// </summary>
public abstract class Environment : Entity
{
	public enum State
	{
		GROWING,
		MATURE,
		GROWN,
	}

	public State state;
}

/// <summary>
/// An entity of the natural world, such as a flora or a shoal of fish, that grows.
/// </summary>
public abstract class Environment : Entity
{
	public enum State
	{
		GROWING,
		MATURE,
		/// <summary>
		/// Fully grown is mature: the tooltip shows a mature tree's yield and lumberjacks count
		/// grown trees, so the two name one state.
		/// </summary>
		GROWN = MATURE,
	}

	public State state;
}

public class GameSettings
{
	/// <summary>
	/// The seed the game's map was made from.
	/// </summary>
	public int seed;
}

/// <summary>
/// Holds only a nested GameType enum with no values.
/// </summary>
public class SaveGameMeta
{
	public enum GameType
	{
	}
}

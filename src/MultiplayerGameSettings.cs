public class MultiplayerGameSettings
{
	public enum GameType
	{
	}
}

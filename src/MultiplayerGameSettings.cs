public class MultiplayerGameSettings
{
	public enum GameType
	{
	}

	public string gameId;
	public string scenarioName;
}

using System.Collections.Generic;

public class MultiplayerGameSettings
{
	public enum GameType
	{
	}

	public string gameId;
	public string scenarioName;
	/// <summary>
	/// 0 for no time limit.
	/// </summary>
	public int timeLimitInMonths;
	/// <summary>
	/// A player wins by meeting every condition of any one group.
	/// </summary>
	public List<ScenarioVictoryConditionGroup> victoryConditionGroups = new List<ScenarioVictoryConditionGroup>();
	public ScenarioID scenarioId = ScenarioID._NO_SCENARIO;
	public ScenarioGame.Type scenarioGameType;
	public string scenarioFilename;
	public ulong scenarioPublishedFileId;
	public GameSettingFogOfWar fogOfWar;
	/// <summary>
	/// A team game fills teamSpecs; a game of each against all fills playerSpecs.
	/// </summary>
	public List<MultiplayerTeamSpec> teamSpecs = new List<MultiplayerTeamSpec>();
	public List<MultiplayerPlayerSpec> playerSpecs = new List<MultiplayerPlayerSpec>();
	/// <summary>
	/// Set for a random map only.
	/// </summary>
	public MapGenerationSettings mapGenerationSettings;
	public string serverRegion;
	public bool isPrivateGame;
	public List<string> modIds = new List<string>();

	/// <summary>
	/// Makes the specs anew from the map: a team spec per team of the map, else a player spec per
	/// player.
	/// </summary>
	public void ProcessScenarioPlayers(ScenarioData scenarioData)
	{
		teamSpecs.Clear();
		playerSpecs.Clear();
		foreach (ScenarioTeam team in scenarioData.teams)
		{
			var teamSpec = new MultiplayerTeamSpec();
			team.players.ForEach(player => teamSpec.playerSpecs.Add(new MultiplayerPlayerSpec()));
			teamSpecs.Add(teamSpec);
		}
		if (scenarioData.teams.Count == 0)
		{
			scenarioData.players.ForEach(player => playerSpecs.Add(new MultiplayerPlayerSpec()));
		}
	}
}

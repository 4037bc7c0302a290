using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// A multiplayer game as the host sets it up: the map, the players (in teams or in one list), the
/// active mods and the rules; it travels to the server and into the room serialised.
/// </summary>
public class MultiplayerGameSettings : ISerialisable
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
	public string scenarioFilename;
	public ulong scenarioPublishedFileId;
	public GameSettingFogOfWar fogOfWar;
	/// <summary>
	/// Set for a random map only.
	/// </summary>
	public MapGenerationSettings mapGenerationSettings;
	public bool isPrivateGame;
	public ScenarioGame.Type scenarioGameType;
	public string serverRegion = "";
	public List<string> modIds = new List<string>();
	/// <summary>
	/// The players when the game has no teams.
	/// </summary>
	public List<MultiplayerPlayerSpec> playerSpecs = new List<MultiplayerPlayerSpec>();
	public List<MultiplayerTeamSpec> teamSpecs = new List<MultiplayerTeamSpec>();

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The game's player slots: the one list's players and the teams' players.
	/// </summary>
	public int GetPlayerSlotCount()
	{
		return playerSpecs.Count + teamSpecs.Sum(team => team.playerSpecs.Count);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The build's version comes first: the victory conditions are read by the version that wrote
	/// them, as a save's are. A random map's settings go as their JSON.
	/// </summary>
	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion, buffer, offset);
		offset = DataEncoder.Encode(gameId, buffer, offset);
		offset = DataEncoder.Encode(scenarioName, buffer, offset);
		offset = DataEncoder.Encode(timeLimitInMonths, buffer, offset);
		offset = DataEncoder.Encode(isPrivateGame, buffer, offset);
		offset = DataEncoder.Encode(scenarioGameType, buffer, offset);
		offset = DataEncoder.Encode(serverRegion, buffer, offset);
		offset = DataEncoder.Encode(scenarioId, buffer, offset);
		offset = DataEncoder.Encode(scenarioFilename ?? "", buffer, offset);
		offset = DataEncoder.Encode(scenarioPublishedFileId, buffer, offset);
		offset = DataEncoder.Encode(fogOfWar, buffer, offset);
		offset = DataEncoder.Encode(modIds, buffer, offset);
		offset = DataEncoder.EncodeList(playerSpecs, buffer, offset);
		offset = DataEncoder.EncodeList(teamSpecs, buffer, offset);
		offset = DataEncoder.Encode(JsonConvert.SerializeObject(mapGenerationSettings, ScenarioGame.jsonSettings), buffer, offset);
		offset = DataEncoder.Encode(victoryConditionGroups.Count, buffer, offset);
		foreach (ScenarioVictoryConditionGroup group in victoryConditionGroups)
		{
			offset = DataEncoder.EncodeExtList(group.victoryConditionInfos, buffer, offset);
		}
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out SaveGameManager.currentDeserialiseBundleVersion, buffer, offset);
		offset = DataEncoder.Decode(out gameId, buffer, offset);
		offset = DataEncoder.Decode(out scenarioName, buffer, offset);
		offset = DataEncoder.Decode(out timeLimitInMonths, buffer, offset);
		offset = DataEncoder.Decode(out isPrivateGame, buffer, offset);
		offset = DataEncoder.Decode(out scenarioGameType, buffer, offset);
		offset = DataEncoder.Decode(out serverRegion, buffer, offset);
		offset = DataEncoder.Decode(out scenarioId, buffer, offset);
		offset = DataEncoder.Decode(out scenarioFilename, buffer, offset);
		offset = DataEncoder.Decode(out scenarioPublishedFileId, buffer, offset);
		offset = DataEncoder.Decode(out fogOfWar, buffer, offset);
		offset = DataEncoder.Decode(out modIds, buffer, offset);
		int count;
		offset = DataEncoder.DecodeList(out playerSpecs, buffer, offset);
		offset = DataEncoder.DecodeList(out teamSpecs, buffer, offset);
		offset = DataEncoder.Decode(out string mapGenerationJson, buffer, offset);
		mapGenerationSettings = JsonConvert.DeserializeObject<MapGenerationSettings>(mapGenerationJson, ScenarioGame.jsonSettings);
		offset = DataEncoder.Decode(out count, buffer, offset);
		victoryConditionGroups = new List<ScenarioVictoryConditionGroup>();
		for (int i = 0; i < count; i++)
		{
			var group = new ScenarioVictoryConditionGroup();
			offset = DataEncoder.DecodeExtList(out group.victoryConditionInfos, buffer, offset);
			victoryConditionGroups.Add(group);
		}
		return offset;
	}

	//---------------------------------------------------------------------------------------------------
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

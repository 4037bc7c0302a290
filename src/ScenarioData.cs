using System.Collections.Generic;

/// <summary>
/// What a scenario is: its id, how hard, its players, and how it is won at each difficulty.
/// </summary>
public class ScenarioData
{
	public ScenarioID scenarioId = ScenarioID._NO_SCENARIO;
	public ScenarioDifficulty difficulty;
	public bool isMilitary;
	/// <summary>
	/// Whether the map uses the first expansion's content.
	/// </summary>
	public bool isDLC1Enabled;
	public List<ScenarioPlayer> players = new List<ScenarioPlayer>();
	public List<ScenarioTeam> teams = new List<ScenarioTeam>();
	public bool isTerritoryFogOfWarEnabled;
	public Dictionary<ScenarioDifficulty, List<ScenarioVictoryConditionInfo>> victoryConditions = new Dictionary<ScenarioDifficulty, List<ScenarioVictoryConditionInfo>>();
	/// <summary>
	/// The tick by which each medal is won; the game's victory data takes them when it starts.
	/// </summary>
	public Dictionary<VictoryMedalType, int> victoryMedalTimeBoundariesDict = new Dictionary<VictoryMedalType, int>();
	/// <summary>
	/// The tutorial's steps, for a tutorial scenario; empty for any other.
	/// </summary>
	public List<TutorialSegment> tutorialSegments = new List<TutorialSegment>();

	/// <summary>
	/// Only military scenarios keep a difficulty of their own.
	/// </summary>
	public bool IsMilitary()
	{
		return isMilitary;
	}

	/// <summary>
	/// The conditions for the difficulty; an empty list for a difficulty that has none yet.
	/// </summary>
	public List<ScenarioVictoryConditionInfo> GetVictoryConditions(ScenarioDifficulty difficulty)
	{
		List<ScenarioVictoryConditionInfo> conditions;
		if (!victoryConditions.TryGetValue(difficulty, out conditions))
		{
			conditions = victoryConditions[difficulty] = new List<ScenarioVictoryConditionInfo>();
		}
		return conditions;
	}

	/// <summary>
	/// The conditions a game at the difficulty is won by: its own, else the normal ones, the only
	/// ones the map editor writes.
	/// </summary>
	public List<ScenarioVictoryConditionInfo> GetPlayedVictoryConditions(ScenarioDifficulty difficulty)
	{
		List<ScenarioVictoryConditionInfo> conditions = GetVictoryConditions(difficulty);
		return conditions.Count > 0 ? conditions : GetVictoryConditions(ScenarioDifficulty.NORMAL);
	}

	//---------------------------------------------------------------------------------------------------
	public void AddVictoryCondition(ScenarioDifficulty difficulty, ScenarioVictoryConditionInfo victoryCondition)
	{
		GetVictoryConditions(difficulty).Add(victoryCondition);
	}

	public void RemoveVictoryCondition(ScenarioDifficulty difficulty, ScenarioVictoryConditionInfo victoryCondition)
	{
		GetVictoryConditions(difficulty).Remove(victoryCondition);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The map editor shows each player's start that is on free land with its marker.
	/// </summary>
	public void CreateStartMarkers(FloorData floorData)
	{
		foreach (ScenarioPlayer player in players)
		{
			FloorTileLayer layer = floorData.GetLandLayer(player.startCoord);
			if (layer != null && layer.IsUnoccupied())
			{
				player.CreateStartMarker(layer, FloorIntVector2.DEFAULT_ROTATION);
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The map editor marks each coordinate the local player has an overlay entry for.
	/// </summary>
	public void LoadCoordOverlays()
	{
		if (Player.me != null && Player.me.fixedOverlayCoordDict != null)
		{
			foreach (PlayerFixedOverlayCoordEntry entry in Player.me.fixedOverlayCoordDict.Values)
			{
				MapEditorUI.instance.AddCoordOverlay(entry);
			}
		}
	}

	/// <summary>
	/// Each frame in the map editor; the scenario has nothing to run there.
	/// </summary>
	public void CustomUpdate()
	{
	}
}

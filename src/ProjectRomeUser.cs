using System.Collections.Generic;
using System.IO;
using Steamworks;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's profile, kept as a JSON file under Application.persistentDataPath.
/// </summary>
public class ProjectRomeUser
{
	public static ProjectRomeUser me;

	public event System.Action onRegister;

	public string name = "Player";
	public bool hasCheckedMap;
	public bool hasCheckedMarketPanel;
	public bool hasCheckedPriorityLumberjack;
	public bool hasSeenOverlayWatchtowerUpgrade;
	public bool hasSeenOverlaySurfaceMineUpgrade;
	public bool hasSeenOverlayShaftMineUnlock;
	/// <summary>
	/// The mods last chosen for a game, for a new map and for a multiplayer game, by unique id.
	/// </summary>
	public bool isMapEditorHeadquartersOverlayOn = true;
	public SandboxGameSettings testScenarioSandboxGameSettings = new SandboxGameSettings();
	/// <summary>
	/// The key bound to each hotkey, as the key bindings window leaves them.
	/// </summary>
	public Dictionary<HotKeyID, KeyCode> hotKeys = new Dictionary<HotKeyID, KeyCode>(HotKeys.defaultHotkeys);
	public HashSet<string> lastSelectedModIds = new HashSet<string>();
	public HashSet<string> lastSelectedCreateMapModIds = new HashSet<string>();
	public HashSet<string> lastSelectedMultiplayerModIds = new HashSet<string>();
	public HashSet<AchievementID> achievements = new HashSet<AchievementID>();
	/// <summary>
	/// The best result kept on this machine for each frontier's rankings: a time in ticks, or
	/// int.MaxValue less the score.
	/// </summary>
	public Dictionary<string, int> bestFrontierTimes = new Dictionary<string, int>();
	public HashSet<string> seenFrontierIds = new HashSet<string>();
	/// <summary>
	/// The settings last chosen for hosting a multiplayer game.
	/// </summary>
	public MultiplayerGameSettings multiplayerGameSettings = new MultiplayerGameSettings();
	/// <summary>
	/// The settings last chosen for a random map.
	/// </summary>
	public MapGenerationSettings mapGenerationSettings = new MapGenerationSettings();
	/// <summary>
	/// The victory-condition group that the victory-condition windows add to and edit.
	/// </summary>
	[JsonIgnore]
	public ScenarioVictoryConditionGroup currentEditingVictoryConditionGroup { get; set; }

	static string FilePath => Path.Combine(Application.persistentDataPath, "user.json");

	//---------------------------------------------------------------------------------------------------
	public static void Load()
	{
		me = File.Exists(FilePath) ? JsonConvert.DeserializeObject<ProjectRomeUser>(File.ReadAllText(FilePath), ScenarioGame.jsonSettings) : new ProjectRomeUser();
	}

	//---------------------------------------------------------------------------------------------------
	public bool IsModLastSelected(ModEntry modEntry) => lastSelectedModIds.Contains(modEntry.GetUniqueId());
	public bool IsModLastSelectedCreateMap(ModEntry modEntry) => lastSelectedCreateMapModIds.Contains(modEntry.GetUniqueId());
	public bool IsModLastSelectedMultiplayer(ModEntry modEntry) => lastSelectedMultiplayerModIds.Contains(modEntry.GetUniqueId());

	public void ToggleLastSelectedMod(ModEntry modEntry, bool isOn) => Toggle(lastSelectedModIds, modEntry, isOn);
	public void ToggleLastSelectedCreateMapMod(ModEntry modEntry, bool isOn) => Toggle(lastSelectedCreateMapModIds, modEntry, isOn);
	public void ToggleLastSelectedMultiplayerMod(ModEntry modEntry, bool isOn) => Toggle(lastSelectedMultiplayerModIds, modEntry, isOn);

	void Toggle(HashSet<string> modIds, ModEntry modEntry, bool isOn)
	{
		if (isOn)
		{
			modIds.Add(modEntry.GetUniqueId());
		}
		else
		{
			modIds.Remove(modEntry.GetUniqueId());
		}
		Save();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Whether Steam says the player owns the first DLC.
	/// </summary>
	public bool HasDLC1()
	{
		return SteamApps.BIsDlcInstalled(new AppId_t(ResourceSingleton<ProjectRomeSettings>.Instance.dlc1AppId));
	}

	//---------------------------------------------------------------------------------------------------
	public void RegisterAchievement(AchievementID achievementId, int value)
	{
		if (achievements.Add(achievementId))
		{
			Save();
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void RegisterSeenFrontier(string frontierId)
	{
		if (seenFrontierIds.Add(frontierId))
		{
			Save();
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// -1 when no result is kept for the rankings.
	/// </summary>
	public int GetBestFrontierTime(string rankingsId)
	{
		int time;
		return bestFrontierTimes.TryGetValue(rankingsId, out time) ? time : -1;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Keeps the result when none is kept for the rankings or it is lower than the one kept.
	/// </summary>
	public void RegisterBestFrontierTime(string rankingsId, int time)
	{
		int best = GetBestFrontierTime(rankingsId);
		if (best == -1 || time < best)
		{
			bestFrontierTimes[rankingsId] = time;
			Save();
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Forgets last selected mods that are no longer there.
	/// </summary>
	public void VerifyLastSelectedMods()
	{
		lastSelectedModIds.RemoveWhere(id => ResourceSingleton<ModManager>.Instance.GetMod(id) == null);
	}

	public bool IsMapEditorHeadquartersOverlayOn() => isMapEditorHeadquartersOverlayOn;

	public void ChangeMapEditorHeadquartersOverlay(bool isOn)
	{
		isMapEditorHeadquartersOverlayOn = isOn;
		Save();
	}

	public void Save()
	{
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
	}
}

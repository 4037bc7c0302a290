using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's profile, kept as a JSON file under Application.persistentDataPath.
/// </summary>
public class ProjectRomeUser
{
	public static ProjectRomeUser me;

	public string name = "Player";
	public bool hasCheckedMap;
	public bool hasCheckedMarketPanel;
	public bool hasCheckedPriorityLumberjack;
	public bool hasSeenOverlayWatchtowerUpgrade;
	public bool hasSeenOverlaySurfaceMineUpgrade;
	public bool hasSeenOverlayShaftMineUnlock;

	static string FilePath => Path.Combine(Application.persistentDataPath, "user.json");

	//---------------------------------------------------------------------------------------------------
	public static void Load()
	{
		me = File.Exists(FilePath) ? JsonConvert.DeserializeObject<ProjectRomeUser>(File.ReadAllText(FilePath)) : new ProjectRomeUser();
	}

	//---------------------------------------------------------------------------------------------------
	public void Save()
	{
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenarios: the core ones the game ships (Resources/Scenarios beside the program) and the
/// player's own under Application.persistentDataPath/MyScenarios.
/// </summary>
public class ScenarioManager : BaseMonoBehaviour
{
	/// <summary>
	/// The file a map is kept in, in its folder.
	/// </summary>
	public const string SCENARIO_FILENAME = "scenario";

	List<ScenarioGame> coreScenarios;
	List<ScenarioFile> workshopScenarioFiles = new List<ScenarioFile>();

	static string UserScenarioFolder
	{
		get
		{
			string folder = Path.Combine(Application.persistentDataPath, "MyScenarios");
			Directory.CreateDirectory(folder);
			return folder;
		}
	}

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		WorkshopManager.onInstallEvent += OnItemInstalled;
	}

	//---------------------------------------------------------------------------------------------------
	void OnDestroy()
	{
		WorkshopManager.onInstallEvent -= OnItemInstalled;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A map installed while the game runs can be played at once.
	/// </summary>
	void OnItemInstalled(ulong publishedFileId)
	{
		RefreshScenarios(ScenarioGame.Type.Workshop);
	}

	//---------------------------------------------------------------------------------------------------
	public List<ScenarioGame> GetCoreScenarios()
	{
		if (coreScenarios == null)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Scenarios");
			coreScenarios = Directory.GetFiles(folder, "*.json").OrderBy(file => file)
				.Select(file => ScenarioGame.FromJson(File.ReadAllText(file))).ToList();
		}
		return coreScenarios;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The core scenario with the id; null for none. Each call reads it anew, so a game can change
	/// what it is given.
	/// </summary>
	public ScenarioGame GetCoreScenario(ScenarioID scenarioId)
	{
		ScenarioGame scenarioGame = GetCoreScenarios().Find(scenario => scenario.scenarioData.scenarioId == scenarioId);
		return scenarioGame == null ? null : ScenarioGame.FromJson(scenarioGame.ToJson());
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A core scenario against computer colonies.
	/// </summary>
	public bool IsMilitaryScenario(ScenarioID scenarioId)
	{
		ScenarioGame scenarioGame = GetCoreScenario(scenarioId);
		return scenarioGame != null && scenarioGame.scenarioData.IsMilitary();
	}

	//---------------------------------------------------------------------------------------------------
	public bool IsCoreMultiplayerScenario(ScenarioID scenarioId)
	{
		ScenarioGame scenarioGame = GetCoreScenario(scenarioId);
		return scenarioGame != null && scenarioGame.type == ScenarioGame.Type.Core_Multiplayer;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A core scenario won by building up the colony, with medal times.
	/// </summary>
	public bool IsEconomicScenario(ScenarioID scenarioId)
	{
		ScenarioGame scenarioGame = GetCoreScenario(scenarioId);
		return scenarioGame != null && !scenarioGame.scenarioData.IsMilitary();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The mission's number among the core scenarios of its kind (campaign, multiplayer, ...),
	/// counting from 1; 0 for a scenario that is not core.
	/// </summary>
	public int GetScenarioIdNumber(ScenarioID scenarioId)
	{
		return GetCoreScenarios().Where(scenario => scenario.type == GetCoreScenario(scenarioId)?.type).ToList().FindIndex(scenario => scenario.scenarioData.scenarioId == scenarioId) + 1;
	}

	//---------------------------------------------------------------------------------------------------
	public ScenarioGame GetUserScenario(string filename)
	{
		return ScenarioGame.FromJson(File.ReadAllText(Path.Combine(UserScenarioFolder, filename + ".json")));
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Finds the maps of the kind on disk again: for the Workshop, the installed items that hold a
	/// map.
	/// </summary>
	public void RefreshScenarios(ScenarioGame.Type type)
	{
		if (type != ScenarioGame.Type.Workshop)
		{
			return;
		}
		workshopScenarioFiles.Clear();
		foreach (ulong id in Steamworks.SteamUGC.GetSubscribedItems())
		{
			string folder = ResourceSingleton<WorkshopManager>.Instance.GetWorkshopFolder(new Steamworks.PublishedFileId_t(id));
			if (File.Exists(Path.Combine(folder, SCENARIO_FILENAME + ".json")))
			{
				workshopScenarioFiles.Add(new ScenarioFile { filename = SCENARIO_FILENAME, rootDirectory = folder, publishedFileId = id });
			}
		}
	}

	public IEnumerable<ScenarioFile> GetWorkshopScenarioFiles() => workshopScenarioFiles;

	public ScenarioFile GetWorkshopScenarioFile(ulong publishedFileId) => workshopScenarioFiles.Find(file => file.publishedFileId == publishedFileId);

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The player's own maps as they are on disk now.
	/// </summary>
	public List<ScenarioFile> GetUserScenarioFiles()
	{
		return Directory.GetFiles(UserScenarioFolder, "*.json").Select(file => new ScenarioFile
		{
			filename = Path.GetFileNameWithoutExtension(file), rootDirectory = UserScenarioFolder, timestamp = File.GetLastWriteTimeUtc(file),
		}).ToList();
	}

	//---------------------------------------------------------------------------------------------------
	public ScenarioGame LoadScenarioGame(ScenarioGame.Type type, string filename, string folder)
	{
		return LoadScenarioGame(new ScenarioFile { filename = filename, rootDirectory = folder });
	}

	//---------------------------------------------------------------------------------------------------
	public ScenarioGame LoadScenarioGame(ScenarioFile scenarioFile)
	{
		ScenarioGame scenarioGame = ScenarioGame.FromJson(File.ReadAllText(Path.Combine(scenarioFile.rootDirectory, scenarioFile.filename + ".json")));
		scenarioGame.isValidBundle = scenarioGame.bundleVersion <= ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion;
		return scenarioGame;
	}

	//---------------------------------------------------------------------------------------------------
	public void SaveUserScenario(ScenarioGame scenarioGame, string filename)
	{
		File.WriteAllText(Path.Combine(UserScenarioFolder, filename + ".json"), scenarioGame.ToJson());
	}
}

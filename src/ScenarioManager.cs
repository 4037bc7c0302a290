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
	List<ScenarioGame> coreScenarios;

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
	public ScenarioGame GetUserScenario(string filename)
	{
		return ScenarioGame.FromJson(File.ReadAllText(Path.Combine(UserScenarioFolder, filename + ".json")));
	}

	//---------------------------------------------------------------------------------------------------
	public void SaveUserScenario(ScenarioGame scenarioGame, string filename)
	{
		File.WriteAllText(Path.Combine(UserScenarioFolder, filename + ".json"), scenarioGame.ToJson());
	}
}

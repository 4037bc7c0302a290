using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using Newtonsoft.Json;

/// <summary>
/// The leaderboards on the game's server, one per map or frontier: scores are times, lowest first.
/// </summary>
public class HighScoreManager : BaseMonoBehaviour
{
	Dictionary<string, HighScoreEntry[]> scoresDict = new Dictionary<string, HighScoreEntry[]>();

	//---------------------------------------------------------------------------------------------------
	public bool HasLatestScoresByScenario(string scenarioKey)
	{
		return scoresDict.ContainsKey(scenarioKey);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A request for the leaderboard; once sent and answered, its scores are kept, ranked, and the
	/// callback runs.
	/// </summary>
	public HTTPRequest FetchScores(string scenarioKey, Action<ServerResponse> callback)
	{
		var uri = new Uri(ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl + "scores/" + scenarioKey);
		return new HTTPRequest(uri, HTTPMethods.Get, (request, response) =>
		{
			var serverResponse = new ServerResponse { isSuccess = response != null && response.IsSuccess, text = response?.DataAsText, error = request.Exception?.Message };
			if (serverResponse.isSuccess)
			{
				HighScoreEntry[] entries = JsonConvert.DeserializeObject<HighScoreEntry[]>(response.DataAsText)
					.OrderBy(entry => int.TryParse(entry.Score, out int score) ? score : int.MaxValue).ToArray();
				for (int i = 0; i < entries.Length; i++)
				{
					entries[i].Rank = i + 1;
				}
				scoresDict[scenarioKey] = entries;
			}
			callback?.Invoke(serverResponse);
		});
	}

	//---------------------------------------------------------------------------------------------------
	public HighScoreEntry[] GetScoresByScenario(string scenarioKey)
	{
		HighScoreEntry[] entries;
		return scoresDict.TryGetValue(scenarioKey, out entries) ? entries : new HighScoreEntry[0];
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The player's own best entry; null when the player has none.
	/// </summary>
	public HighScoreEntry GetMyScore(string scenarioKey)
	{
		return GetScoresByScenario(scenarioKey).FirstOrDefault(entry => entry.Name == ProjectRomeUser.me.name);
	}
}

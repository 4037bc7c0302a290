using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The leaderboards on the game's server, one per map or frontier: scores are times (in score mode
/// int.MaxValue less the score, see Game.GetRankedResult), lowest first.
/// </summary>
public class HighScoreManager : BaseMonoBehaviour
{
	Dictionary<string, HighScoreEntry[]> scoresDict = new Dictionary<string, HighScoreEntry[]>();

	string SubmitFilePath => Path.Combine(Application.persistentDataPath, "highscore_submit.zip");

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
			ServerResponse serverResponse = ToServerResponse(request, response);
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
			else if (!scoresDict.ContainsKey(scenarioKey))
			{
				// An unanswered board is kept empty, so that a caller that fetches until it has the
				// board stops.
				scoresDict[scenarioKey] = new HighScoreEntry[0];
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

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Writes the finished game's score, for its frontier or Workshop map board, into the zip that
	/// waits to be sent; returns its path. The board kept before is no longer the latest.
	/// </summary>
	public string CreateSubmitFile()
	{
		string board = Game.instance.activeFrontierId != "" ? Game.instance.activeFrontierId.ToFrontierRankingsId() : Game.instance.publishedFileId.ToString();
		string score = JsonConvert.SerializeObject(new { board, Name = ProjectRomeUser.me.name, Score = Game.instance.GetRankedResult(Player.me).ToString() });
		scoresDict.Remove(board);
		File.Delete(SubmitFilePath);
		using (ZipArchive zip = ZipFile.Open(SubmitFilePath, ZipArchiveMode.Create))
		using (var writer = new StreamWriter(zip.CreateEntry("score.json").Open()))
		{
			writer.Write(score);
		}
		return SubmitFilePath;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A request that posts the queued zip to the high-score server; the callback gets its answer.
	/// </summary>
	public HTTPRequest SubmitQueuedHighScore(string zipPath, Action<ServerResponse> callback)
	{
		var uri = new Uri(ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl + "scores/submit");
		return new HTTPRequest(uri, HTTPMethods.Post, (request, response) => callback?.Invoke(ToServerResponse(request, response)))
		{
			RawData = File.ReadAllBytes(zipPath),
		};
	}

	//---------------------------------------------------------------------------------------------------
	public void ClearSubmitFile()
	{
		File.Delete(SubmitFilePath);
	}

	//---------------------------------------------------------------------------------------------------
	static ServerResponse ToServerResponse(HTTPRequest request, HTTPResponse response)
	{
		return new ServerResponse { isSuccess = response != null && response.IsSuccess, message = response?.DataAsText };
	}
}

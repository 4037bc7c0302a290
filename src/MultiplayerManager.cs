using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BestHTTP;
using Newtonsoft.Json;

/// <summary>
/// Multiplayer games on the game's server: the host uploads a new game's settings, or a saved game
/// with them, under the game's id. The result of an upload comes as onUploadMultiplayerNewGameResult
/// on the frame after the server's answer.
/// </summary>
public partial class MultiplayerManager : BaseMonoBehaviour
{
	public class MultiplayerResult
	{
		public bool wasSuccessful;
		public string error;
	}

	public event Action<MultiplayerResult> onUploadMultiplayerNewGameResult;

	/// <summary>
	/// The ready-made competitive games a host can pick.
	/// </summary>
	public List<MultiplayerGameSettings> competitiveMultiplayerPresets = new List<MultiplayerGameSettings>();

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The presets ship as Resources/MultiplayerPresets.json beside the program.
	/// </summary>
	void Awake()
	{
		competitiveMultiplayerPresets = JsonConvert.DeserializeObject<List<MultiplayerGameSettings>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "MultiplayerPresets.json")), ScenarioGame.jsonSettings);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A request, not yet sent, that uploads the settings (null: those of the running game); null
	/// when there are none.
	/// </summary>
	public HTTPRequest UploadMultiplayerGame(MultiplayerGameSettings settings)
	{
		settings = settings ?? Game.instance?.multiplayerGameSettings;
		if (settings == null) return null;
		return Upload(settings, null);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A request, not yet sent, that uploads the saved game with the settings; null when the save
	/// file is missing.
	/// </summary>
	public HTTPRequest UploadMultiplayerSaveGame(MultiplayerGameSettings settings, FileInfo saveGameFile)
	{
		if (saveGameFile == null || !saveGameFile.Exists) return null;
		return Upload(settings, Convert.ToBase64String(File.ReadAllBytes(saveGameFile.FullName)));
	}

	//---------------------------------------------------------------------------------------------------
	HTTPRequest Upload(MultiplayerGameSettings settings, string saveGame)
	{
		byte[] buffer = ResourceSingleton<SaveGameManager>.Instance.tempMultiplayerUploadBuffer;
		string body = JsonConvert.SerializeObject(new Dictionary<string, string>
		{
			{ "gameId", settings.gameId },
			{ "settings", Convert.ToBase64String(buffer, 0, SerialiseUtils.GetSerialisation(settings, buffer)) },
			{ "saveGame", saveGame },
		});
		var uri = new Uri(ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl + "multiplayer/" + settings.gameId);
		return new HTTPRequest(uri, HTTPMethods.Post, (request, response) =>
		{
			var result = new MultiplayerResult { wasSuccessful = response != null && response.IsSuccess };
			if (!result.wasSuccessful)
			{
				result.error = "Upload failed: " + (request.Exception != null ? request.Exception.Message : "status " + response.StatusCode);
			}
			StartCoroutine(SendResultCo(result));
		})
		{ RawData = System.Text.Encoding.UTF8.GetBytes(body) };
	}

	//---------------------------------------------------------------------------------------------------
	IEnumerator SendResultCo(MultiplayerResult result)
	{
		yield return null;
		onUploadMultiplayerNewGameResult?.Invoke(result);
	}
}

using MiroRix.UI;
using Newtonsoft.Json;
using TMPro;

/// <summary>
/// A row naming one competitive preset to host.
/// </summary>
public class PlayMultiplayerCompetitiveWindowRowUI : AssetPoolItem
{
	public TextMeshProUGUI titleLbl;

	MultiplayerGameSettings preset;
	bool isPrivate;

	//---------------------------------------------------------------------------------------------------
	public void Init(MultiplayerGameSettings preset, bool isPrivate)
	{
		this.preset = preset;
		this.isPrivate = isPrivate;
		titleLbl.text = preset.scenarioName;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Hosts a new game of a copy of the preset, public or private as chosen on the menu.
	/// </summary>
	public void Click()
	{
		MultiplayerGameSettings settings = JsonConvert.DeserializeObject<MultiplayerGameSettings>(JsonConvert.SerializeObject(preset, ScenarioGame.jsonSettings), ScenarioGame.jsonSettings);
		settings.gameId = System.Guid.NewGuid().ToString("N");
		settings.isPrivateGame = isPrivate;
		WindowManager.instance.OpenWindow<HostMultiplayerUploadingWindow>(new HostMultiplayerUploadingWindowParams { multiplayerGameSettings = settings });
	}
}

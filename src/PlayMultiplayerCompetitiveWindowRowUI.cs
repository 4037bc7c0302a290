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
}

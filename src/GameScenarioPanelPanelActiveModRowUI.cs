using I2.Loc;
using TMPro;

/// <summary>
/// A pooled row naming a mod the game runs with; a mod that is not found here is named as unknown.
/// </summary>
public class GameScenarioPanelPanelActiveModRowUI : AssetPoolItem
{
	public TextMeshProUGUI titleLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(ModEntry modEntry)
	{
		titleLbl.text = modEntry != null ? modEntry.metaData.title : LocalizationManager.GetTranslation("UnknownMod");
	}
}

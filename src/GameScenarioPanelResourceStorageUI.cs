using TMPro;

/// <summary>
/// The resources to store; the info panel lists these goals as rows, so it is only cleared and stays hidden.
/// </summary>
public class GameScenarioPanelResourceStorageUI : CorePanelUI
{
	public TextMeshProUGUI descriptionLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init()
	{
		descriptionLbl.text = "";
	}

	//---------------------------------------------------------------------------------------------------
	public void CompleteInit()
	{
		gameObject.SetActive(descriptionLbl.text != "");
	}
}

using TMPro;

/// <summary>
/// Help for the panel it is opened beside: a title and a text from the terms.
/// </summary>
public class HelpPanelUI : CorePanelUI
{
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI bodyLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(Lexicon.HelpType helpType)
	{
		titleLbl.text = Lexicon.GetLocalizedText("Help_" + helpType + "_Title");
		bodyLbl.text = Lexicon.GetLocalizedText("Help_" + helpType + "_Body").ParseGameText();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Shows the help of the type in a panel's own help holder, or where it is when none is given.
	/// </summary>
	public void Init(Lexicon.HelpType helpType, UnityEngine.Transform holder)
	{
		if (holder != null)
		{
			transform.SetParent(holder, false);
		}
		Init(helpType);
		Activate();
	}
}

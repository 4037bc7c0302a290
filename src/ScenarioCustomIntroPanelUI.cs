/*
 * Shows the title and message passed to Init by activating the panel, and ClickOK hides it again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ScenarioCustomIntroPanelUI : CorePanelUI 
{

	#region UI

	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI bodyLbl;

	public void Init(string title, string message)
	{
		titleLbl.text = title;
		bodyLbl.text = message;

		gameObject.SetActive(true);
	}

	private void DoOK()
	{
		gameObject.SetActive(false);
	}

	public void ClickOK()
	{
		DoOK();
	}

	#endregion
}

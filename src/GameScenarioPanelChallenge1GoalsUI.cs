/*
 * Init sets the goal label to the translation of the Challenge_1_Goal key; nothing in this class
 * changes it later.
 */
using I2.Loc;
using TMPro;

/// <summary>
/// The goal of challenge 1.
/// </summary>
public class GameScenarioPanelChallenge1GoalsUI : CorePanelUI
{
	public TextMeshProUGUI goalLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init()
	{
		goalLbl.text = LocalizationManager.GetTranslation("Challenge_1_Goal");
	}
}

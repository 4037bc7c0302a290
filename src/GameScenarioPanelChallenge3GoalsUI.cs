/*
 * Init sets the goal label to the translation of the Challenge_3_Goal key; nothing in this class
 * changes it later.
 */
using I2.Loc;
using TMPro;

/// <summary>
/// The goal of challenge 3.
/// </summary>
public class GameScenarioPanelChallenge3GoalsUI : CorePanelUI
{
	public TextMeshProUGUI goalLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init()
	{
		goalLbl.text = LocalizationManager.GetTranslation("Challenge_3_Goal");
	}
}

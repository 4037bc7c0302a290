/*
 * Init sets the goal label to the translation of the Challenge_2_Goal key; nothing in this class
 * changes it later.
 */
using I2.Loc;
using TMPro;

/// <summary>
/// The goal of challenge 2.
/// </summary>
public class GameScenarioPanelChallenge2GoalsUI : CorePanelUI
{
	public TextMeshProUGUI goalLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init()
	{
		goalLbl.text = LocalizationManager.GetTranslation("Challenge_2_Goal");
	}
}

using I2.Loc;
using TMPro;

/// <summary>
/// The goal of challenge 0: the boats to build.
/// </summary>
public class GameScenarioPanelChallenge0GoalsUI : CorePanelUI
{
	public TextMeshProUGUI goalLbl;

	//---------------------------------------------------------------------------------------------------
	public void Init(BoatID boatId, int amount)
	{
		goalLbl.text = LocalizationManager.GetTranslation("Challenge_0_Goal").FormatString(amount, boatId.ToName());
	}
}

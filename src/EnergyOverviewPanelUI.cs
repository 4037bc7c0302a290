/*
 * Shows the local player's energy and housing figures and offers military and scout actions.
 * CustomRefresh reads the player every time it runs. It fills in the energy balance, the generated
 * and potential rates, happy and unhappy residence counts, the military size header, a fill bar
 * and a rate icon. Increasing the military records a user command and redraws at once. Scouting
 * closes the panel and switches input to scout mode.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class EnergyOverviewPanelUI : CorePanelUI
{
	[Header ("Header")]
	public Button helpBtn;
	public Button closeBtn;

	[Header ("Energy")]
	public TextMeshProUGUI currentEnergyAmountLbl;
	public Image currentEnergyFillImg;

	[Header ("Houses")]
	public TextMeshProUGUI happyResidencesCountLbl;
	public TextMeshProUGUI unhappyResidencesCountLbl;
	public TextMeshProUGUI currentEnergyGenRateLbl;
	public TextMeshProUGUI energyGenRateDivLbl;
	public TextMeshProUGUI potentialEnergyGenRateLbl;

	public Image energyRateNoneImg;
	public Image energyRatePartialImg;
	public Image energyRateFullImg;

	[Header ("Military")]
	public TextMeshProUGUI militaryHeaderLbl;
	public Button incMilitaryButton;
	public TextMeshProUGUI militaryExpansionCostLbl;

	[Header ("Scout")]
	public Button scoutButton;
	public TextMeshProUGUI scoutCostLbl;

	public override void Activate (float customRefreshDelay = -1f)
	{
		// A fixed 1f is passed to the base, whatever delay the caller supplied.
		base.Activate (1f);
	}

	void ClearRows ()
	{
	}

	void Draw ()
	{
		ClearRows ();
	}

	protected override void CustomRefresh ()
	{
		Player player = Player.me;
		// The balance is floored, so 12.9 shows 12 and -0.5 shows -1.
		currentEnergyAmountLbl.text = Mathf.FloorToInt (player.energyBalance).ToString ();
		// The fill is generated divided by potential, so 30 of 40 fills 0.75. Zero or negative
		// potential gives 0 rather than a division.
		currentEnergyFillImg.fillAmount = player.energyPotential > 0f ? player.energyGenerated / player.energyPotential : 0f;
		// Happy residences are the total minus the unsatisfied count. With 10 residences and 3
		// unsatisfied, this shows 7 and 3.
		happyResidencesCountLbl.text = (player.residences.Count - player.residenceUnsatisfactionCount).ToString ();
		unhappyResidencesCountLbl.text = player.residenceUnsatisfactionCount.ToString ();
		currentEnergyGenRateLbl.text = Mathf.FloorToInt (player.energyGenerated).ToString ();
		potentialEnergyGenRateLbl.text = Mathf.FloorToInt (player.energyPotential).ToString ();
		// At most one icon is shown. Generated at or below 0 shows none-rate. A positive value
		// below potential shows partial. A positive value at or above potential shows full, so 30
		// of 40 is partial and 40 of 40 is full.
		energyRateNoneImg.gameObject.SetActive (player.energyGenerated <= 0f);
		energyRatePartialImg.gameObject.SetActive (player.energyGenerated > 0f && player.energyGenerated < player.energyPotential);
		energyRateFullImg.gameObject.SetActive (player.energyGenerated > 0f && player.energyGenerated >= player.energyPotential);
		militaryHeaderLbl.text = LocalizationManager.GetTranslation ("MilitarySize").FormatString (player.militarySize);
	}

	public override void Close ()
	{
		base.Close ();
	}

	public void CustomClose ()
	{
		base.Close ();
	}

	public void ClickIncreaseMilitary ()
	{
		Game.instance.RecordUserCommand (new IncreaseMilitarySizeUserCommand (), Player.me);
		CustomRefresh ();
	}

	public void ClickAdvanceAge ()
	{
		CustomRefresh ();
	}

	public void ClickScout ()
	{
		// The panel closes before the input mode switches to SCOUT.
		Close ();
		InputManager.instance.SwitchInputMode (InputManager.InputMode.SCOUT);
	}
}

using TMPro;
using UnityEngine;

/// <summary>
/// The alerts at the side of the screen: few trees left, little stone left.
/// </summary>
public class NotificationsPanelUI : CorePanelUI
{
	public GameObject treeAlertGrp;
	public TextMeshProUGUI treeAlertLbl;
	public GameObject stoneAlertGrp;
	public TextMeshProUGUI stoneAlertLbl;

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The panel shows all through a game, each alert as the local player's colony stands.
	/// </summary>
	public override void InitGame()
	{
		Activate();
		Player.me.ProcessAvailableTreesAlert();
		Player.me.ProcessAvailableStoneAlert();
	}

	//---------------------------------------------------------------------------------------------------
	public void ToggleTreeAlert(bool isOn, int treeCount)
	{
		treeAlertGrp.SetActive(isOn);
		treeAlertLbl.text = treeCount.ToString();
	}

	//---------------------------------------------------------------------------------------------------
	public void ToggleStoneAlert(bool isOn, int stoneCount)
	{
		stoneAlertGrp.SetActive(isOn);
		stoneAlertLbl.text = stoneCount.ToString();
	}
}

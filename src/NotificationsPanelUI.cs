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

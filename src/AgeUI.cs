/*
 * Shows the local player's current age name. The label changes only when InitGame or Refresh is
 * called.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AgeUI : BaseMonoBehaviour
{
	public TextMeshProUGUI currentAgeLbl;
	public TextMeshProUGUI ageAdvanceInfoLbl;
	public Image ageAdvanceFillImg;

	public void InitGame ()
	{
		Refresh ();
	}

	public void Refresh ()
	{
		currentAgeLbl.text = Player.me.GetCurrentAge ().ToName ();
	}
}

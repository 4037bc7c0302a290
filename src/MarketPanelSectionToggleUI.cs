/*
 * Holds a market section and its toggle; Reset hides the contract alert group, when one is
 * assigned, and then hides the whole toggle object.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MarketPanelSectionToggleUI : BaseMonoBehaviour
{
	public MarketPanel.Section section;
	public Toggle mainTgl;

	[Header("Contract Alerts")]
	public GameObject contractAlertsGrp;
	public TextMeshProUGUI contractAmountLbl;

	public void Init()
	{
		Refresh();
	}
	
	public void UnInitGame()
	{
		
	}

	private void Refresh()
	{
	}
	
	public void Reset()
	{
		if(contractAlertsGrp != null)
		{
			contractAlertsGrp.SetActive(false);
		}
		
		gameObject.SetActive(false);
	}
}

/*
 * Base for the market sub-panels: Open and Close show or hide the object, and subclasses override
 * Refresh.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using TMPro;

public class MarketPanelSubSectionPanelUI : BaseMonoBehaviour
{
	public virtual void Open()
	{
		gameObject.SetActive(true);
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
	}

	public virtual void Refresh()
	{

	}
}

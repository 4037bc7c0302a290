/*
 * Shows a titled message in a window opened with AlertWindowParams, and offers a Yes button only
 * when the caller supplies a yesAction. ProcessOpen shows a null title or message as empty text,
 * sets the Yes group and the background fade, and then returns the base open routine. Yes closes
 * the window and then runs the action; Close only closes it.
 */
using System;
using MiroRix.UI;
using TMPro;
using UnityEngine;

public class AlertWindowParams : WindowParams
{
	public string title;
	public string message;
	public Action yesAction;
	public bool showBackgroundFade;
}

/// <summary>
/// A message with OK, and Yes when the caller gives a yesAction.
/// </summary>
public class AlertWindow : ProjectRomeWindow
{
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI messageLbl;
	public GameObject yesGrp;
	public GameObject backgroundFadeGrp;

	AlertWindowParams param;

	//---------------------------------------------------------------------------------------------------
	protected override System.Collections.IEnumerator ProcessOpen(WindowParams parameters)
	{
		param = (AlertWindowParams)parameters;
		titleLbl.text = param.title ?? "";
		messageLbl.text = param.message ?? "";
		yesGrp.SetActive(param.yesAction != null);
		backgroundFadeGrp.SetActive(param.showBackgroundFade);
		// This method is not an iterator, so the labels are filled as soon as it is called, before
		// the base routine is run.
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickYes()
	{
		CloseSelf();
		param.yesAction?.Invoke();
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickClose()
	{
		CloseSelf();
	}
}

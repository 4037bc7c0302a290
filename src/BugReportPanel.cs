/*
 * Collects free-text bug reports and sends them as UTF-8 to the server's bugreports endpoint. The
 * panel moves through three states: input, sending and sent. Submit hides the input and shows
 * sending. A coroutine waits for the request to finish, then shows sent. ClickConfirmSent clears
 * the text and returns to input.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BugReportPanel : BaseMonoBehaviour
{
	public TMP_InputField mainIpt;
	public Button submitBtn;

	public GameObject sendingGrp;
	public GameObject sentGrp;

	int lastTimestamp;

	System.Collections.IEnumerator DoRequest (WWW www)
	{
		yield return www;
		sendingGrp.SetActive (false);
		sentGrp.SetActive (true);
	}

	void OnEnable ()
	{
		// Every enable returns to the input state but keeps any text already typed.
		Reset ();
	}

	void Reset ()
	{
		sendingGrp.SetActive (false);
		sentGrp.SetActive (false);
		mainIpt.gameObject.SetActive (true);
		submitBtn.gameObject.SetActive (true);
	}

	void Submit ()
	{
		sendingGrp.SetActive (true);
		mainIpt.gameObject.SetActive (false);
		submitBtn.gameObject.SetActive (false);
		// Passing a body makes the WWW request a POST.
		StartCoroutine (DoRequest (new WWW (ResourceSingleton<ProjectRomeSettings>.Instance.serverBaseUrl + "bugreports", System.Text.Encoding.UTF8.GetBytes (mainIpt.text))));
	}

	public void ClickSubmit ()
	{
		Submit ();
	}

	public void ClickConfirmSent ()
	{
		mainIpt.text = "";
		Reset ();
	}
}

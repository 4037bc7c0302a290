/*
 * Shows a timed notice that a key is already bound to another hotkey. Init restarts the hide
 * coroutine on CoreManager, so a repeated warning gets a fresh full showTime. Hide stops the
 * coroutine and hides the notice at once.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class KeyBindingsWindowAlreadyAssignedUI : MonoBehaviour
{
	public TextMeshProUGUI mainLbl;
	public float showTime;

	private Coroutine showCo;

	public void Init(KeyCode keyCode, HotKeyID hotKeyId)
	{
		mainLbl.text = $"{keyCode.ToString()} already assigned to <hotkey>{hotKeyId.GetName()}</hotkey>".ParseGameText();

		if (showCo != null)
		{
			CoreManager.instance.StopCoroutine(showCo);
		}

		showCo = CoreManager.instance.StartCoroutine(ShowCo());

		gameObject.SetActive(true);
	}


	public void Hide()
	{
		if (showCo != null)
		{
			CoreManager.instance.StopCoroutine(showCo);
		}

		showCo = null;
		gameObject.SetActive(false);
	}

	private IEnumerator ShowCo()
	{
		yield return new WaitForSeconds(showTime);
		gameObject.SetActive(false);
	}
}

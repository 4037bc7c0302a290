/*
 * Lets the player rename their colony in place by swapping a label and edit button for an input
 * field. Starting an edit is refused in replay mode; otherwise it disables camera control and
 * selects the field, pre-filled with the current name. Ending an edit trims the text. A non-empty
 * result records a rename user command and refreshes the label. In every case the label and button
 * then return, camera control resumes, and the UI selection is cleared one frame later.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ColonyNameUI : BaseMonoBehaviour
{
	public TMP_InputField nameIpt;
	public Button editNameBtn;
	public TextMeshProUGUI nameLbl;

	public void InitGame ()
	{
		RefreshName ();
	}

	void RefreshName ()
	{
		nameLbl.text = Player.me.colonyName;
	}

	void EndNameEditing (string str)
	{
		string colonyName = str.Trim ();
		// A blank or whitespace-only entry is dropped, and the previous name stays.
		if (colonyName.Length > 0) {
			Game.instance.RecordUserCommand (new ChangeColonyNameUserCommand (colonyName), Player.me);
			RefreshName ();
		}
		CancelNameEditing ();
	}

	void CancelNameEditing ()
	{
		nameIpt.gameObject.SetActive (false);
		nameLbl.gameObject.SetActive (true);
		editNameBtn.gameObject.SetActive (true);
		CameraManager.instance.SetEnabled (true);
		CoreManager.instance.StartCoroutine (CancelNameEditingCo ());
	}

	IEnumerator CancelNameEditingCo ()
	{
		// Waits one frame and checks alreadySelecting, because Unity refuses SetSelectedGameObject
		// while a selection is in progress.
		yield return null;
		if (!EventSystem.current.alreadySelecting) {
			EventSystem.current.SetSelectedGameObject (null);
		}
	}

	void StartNameEditing ()
	{
		if (Game.instance.playbackMode == Game.PlaybackMode.REPLAY) {
			return;
		}
		CameraManager.instance.SetEnabled (false);
		nameIpt.gameObject.SetActive (true);
		nameLbl.gameObject.SetActive (false);
		editNameBtn.gameObject.SetActive (false);
		nameIpt.text = Player.me.colonyName;
		nameIpt.Select ();
	}

	public void ClickStartNameEditing ()
	{
		StartNameEditing ();
	}

	public void OnNameEndEdit (string str)
	{
		EndNameEditing (str);
	}
}

/*
 * Collects change notes before a republish. Opening stores the parameters and empties the input.
 * Publish closes this window and opens a PublishingModWindow overlay with the same visibility, mod
 * entry and isNew flag, plus the typed notes. Cancel only closes, so nothing is published.
 */
using System.Collections;
using MiroRix.UI;
using TMPro;

public class SetPublishModChangeNotesWindowParams : WindowParams
{
	public int visibility;
	public ModEntry modEntry;
	public bool isNew;
}

/// <summary>
/// Asks what changed before a published mod is published again, then publishes it.
/// </summary>
public class SetPublishModChangeNotesWindow : ProjectRomeWindow
{
	public TMP_InputField changeNotesIpt;

	SetPublishModChangeNotesWindowParams param;

	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessOpen(WindowParams parameters)
	{
		param = (SetPublishModChangeNotesWindowParams)parameters;
		// Cleared on each opening so notes typed for an earlier publish are not sent again.
		changeNotesIpt.text = "";
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickPublish()
	{
		CloseSelf();
		WindowManager.instance.OpenWindowOverlay<PublishingModWindow>(new PublishingModWindowParams { visibility = param.visibility, modEntry = param.modEntry, isNew = param.isNew, changeNotes = changeNotesIpt.text });
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickCancel()
	{
		CloseSelf();
	}
}

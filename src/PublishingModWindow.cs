/*
 * Holds the publish parameters and a window that starts the publish when it opens and closes on
 * WorkshopManager's completion report for the same mod entry. ProcessOpen has no yield, so
 * subscribing and publishing run as soon as it is called. The handler is subscribed before
 * PublishMod runs, so a completion raised during that call still reaches it.
 */
using System.Collections;
using MiroRix.UI;
using Steamworks;

public class PublishingModWindowParams : WindowParams
{
	public int visibility;
	public ModEntry modEntry;
	public bool isNew;
	public string changeNotes = "";
}

/// <summary>
/// Publishes a mod to the Workshop and stays open until the upload is done.
/// </summary>
public class PublishingModWindow : ProjectRomeWindow
{
	PublishingModWindowParams param;

	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessOpen(WindowParams parameters)
	{
		param = (PublishingModWindowParams)parameters;
		WorkshopManager.onModPublishComplete += OnModPublishComplete;
		ResourceSingleton<WorkshopManager>.Instance.PublishMod(param.modEntry, param.visibility, param.changeNotes);
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	void OnModPublishComplete(ModEntry modEntry, ulong publishedFileId, EResult result, bool isNew)
	{
		// Completions for other mods are ignored, and the window stays subscribed.
		if (modEntry != param.modEntry)
		{
			return;
		}
		WorkshopManager.onModPublishComplete -= OnModPublishComplete;
		CloseSelf();
	}
}

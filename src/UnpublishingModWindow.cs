/*
 * Starts the unpublish as the window opens, waits for the base opening routine, then closes
 * itself. Unlike publishing, it does not wait for any Workshop completion report.
 */
using System.Collections;
using MiroRix.UI;

public class UnpublishingModWindowParams : WindowParams
{
	public ulong publishedFileId;
	public ModEntry modEntry;
}

/// <summary>
/// Takes a mod off the Workshop, then closes.
/// </summary>
public class UnpublishingModWindow : ProjectRomeWindow
{
	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessOpen(WindowParams parameters)
	{
		var param = (UnpublishingModWindowParams)parameters;
		ResourceSingleton<WorkshopManager>.Instance.UnpublishMod(param.modEntry, param.publishedFileId);
		yield return base.ProcessOpen(parameters);
		CloseSelf();
	}
}

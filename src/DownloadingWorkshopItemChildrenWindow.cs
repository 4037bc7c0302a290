/*
 * Makes sure every child workshop item of a published item is on the machine, then reports back to
 * the caller. On open, each child not yet subscribed gets subscribed, and each subscribed child
 * that is missing or out of date gets a download started. Every frame, Update counts the children
 * that are installed and up to date, fills the progress bar with that fraction, and finishes with
 * success once all of them are. Cancel finishes with failure, and finishing closes the window
 * before calling completeFunc.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiroRix.UI;
using Steamworks;
using UnityEngine.UI;

public class DownloadingWorkshopItemChildrenWindowParams : WindowParams
{
	public ulong publishedFileId;
	public List<ulong> childrenFileIds;
	public Action<bool> completeFunc;
}

/// <summary>
/// Subscribes to and downloads the items a map needs, showing how far it is, and tells its caller
/// when all are installed, or that the player cancelled.
/// </summary>
public class DownloadingWorkshopItemChildrenWindow : ProjectRomeWindow
{
	public Image progressFillImg;

	DownloadingWorkshopItemChildrenWindowParams param;

	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessOpen(WindowParams parameters)
	{
		param = (DownloadingWorkshopItemChildrenWindowParams)parameters;
		WorkshopManager workshop = ResourceSingleton<WorkshopManager>.Instance;
		foreach (ulong childFileId in param.childrenFileIds)
		{
			if (!workshop.CheckItemState(childFileId, EItemState.k_EItemStateSubscribed))
			{
				workshop.SubscribeItem(childFileId);
			}
			else if (!workshop.CheckItemState(childFileId, EItemState.k_EItemStateInstalled) || workshop.CheckItemState(childFileId, EItemState.k_EItemStateNeedsUpdate))
			{
				workshop.StartDownload(childFileId);
			}
		}
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	protected override void Update()
	{
		base.Update();
		WorkshopManager workshop = ResourceSingleton<WorkshopManager>.Instance;
		// A child counts as ready only when it is installed and not flagged as needing an update.
		int installed = param.childrenFileIds.FindAll(id => workshop.CheckItemState(id, EItemState.k_EItemStateInstalled) && !workshop.CheckItemState(id, EItemState.k_EItemStateNeedsUpdate)).Count;
		// With 3 of 4 children ready the bar is 0.75; with no children it is full, and the check
		// below finishes at once because 0 equals 0.
		progressFillImg.fillAmount = param.childrenFileIds.Count > 0 ? installed / (float)param.childrenFileIds.Count : 1f;
		if (installed == param.childrenFileIds.Count)
		{
			Finish(true);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickCancel()
	{
		Finish(false);
	}

	//---------------------------------------------------------------------------------------------------
	void Finish(bool wasSuccessful)
	{
		CloseSelf();
		param.completeFunc?.Invoke(wasSuccessful);
	}
}

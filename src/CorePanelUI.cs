/*
 * Gives in-game panels a shared cycle of showing, refreshing and closing. Activate shows the panel
 * and restarts its refresh loop. Close drops the loop's handle, closes help and hides the object;
 * in Unity, hiding an object also stops its coroutines. Subclasses override CustomRefresh,
 * OpenHelp and CloseHelp to supply the content.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the in-game panels. GameUI calls InitGame and UnInitGame as a game starts and ends;
/// Activate shows the panel and, given a delay, refreshes it at that period until it closes.
/// </summary>
public class CorePanelUI : BaseMonoBehaviour
{
	Coroutine refreshCo;

	//---------------------------------------------------------------------------------------------------
	public virtual void InitGame()
	{
	}

	//---------------------------------------------------------------------------------------------------
	public virtual void UnInitGame()
	{
	}

	//---------------------------------------------------------------------------------------------------
	public virtual void Activate(float customRefreshDelay = -1f)
	{
		gameObject.SetActive(true);
		// Any earlier loop is stopped first, so calling Activate again never leaves two refresh
		// loops running.
		if (refreshCo != null)
		{
			StopCoroutine(refreshCo);
			refreshCo = null;
		}
		// The default of -1, and any value of 0 or less, means there is no periodic refresh.
		if (customRefreshDelay > 0f)
		{
			refreshCo = StartCoroutine(RefreshCo(customRefreshDelay));
		}
	}

	//---------------------------------------------------------------------------------------------------
	IEnumerator RefreshCo(float delay)
	{
		while (true)
		{
			// The first refresh happens at once and then one follows every delay; with a delay of
			// 2 they run at 0, 2, 4 seconds and so on until the loop is stopped.
			CustomRefresh();
			yield return new WaitForSeconds(delay);
		}
	}

	//---------------------------------------------------------------------------------------------------
	public virtual void Close()
	{
		// Only the handle is cleared here; the loop itself ends because deactivating the object
		// below stops it.
		refreshCo = null;
		CloseHelp();
		gameObject.SetActive(false);
	}

	//---------------------------------------------------------------------------------------------------
	protected virtual void CustomRefresh()
	{
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickHelp()
	{
		OpenHelp();
	}

	//---------------------------------------------------------------------------------------------------
	protected virtual void OpenHelp()
	{
	}

	//---------------------------------------------------------------------------------------------------
	protected virtual void CloseHelp()
	{
	}
}

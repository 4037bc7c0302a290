/*
 * Shows one featured Workshop item as a card with its title, preview image and author name, and
 * raises onClick with the item's details. Init uses cached details when the workshop manager
 * already has them. Otherwise it shows placeholders and starts a query. The card fills in later
 * through static workshop-manager events, so Enable must be called for those updates to arrive and
 * Disable to stop them.
 */
using System;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioBrowserFeaturedItemUI : MonoBehaviour
{
	/// <summary>
	/// Carries the cached details, which stay default if the item's details never loaded.
	/// </summary>
	public event Action<SteamUGCDetails_t> onClick;

	/// <summary>
	/// Set by Init and used to filter the manager's events down to this item.
	/// </summary>
	private ulong publishedId;

	private SteamUGCDetails_t details;

	public RawImage previewImg;

	public TextMeshProUGUI nameText;

	public TextMeshProUGUI authorText;

	/// <summary>
	/// Cache hit: title, preview and author are shown now. Cache miss: "..." is shown and QueryItem
	/// is called, and the completed-query handler finishes the card.
	/// </summary>
	public void Init(ulong publishedId)
	{
		this.publishedId = publishedId;
		if (ResourceSingleton<WorkshopManager>.Instance.TryGetDetails(publishedId, out details))
		{
			nameText.text = details.m_rgchTitle;
			TryShowPreviewImage();
			RefreshAuthorName();
		}
		else
		{
			nameText.text = "...";
			ResourceSingleton<WorkshopManager>.Instance.QueryItem(publishedId);
		}
	}

	/// <summary>
	/// Also overwrites the cached details, so a later Click sends the freshly loaded data.
	/// </summary>
	private void RefreshTitle()
	{
		if (ResourceSingleton<WorkshopManager>.Instance.TryGetDetails(publishedId, out details))
		{
			nameText.text = details.m_rgchTitle;
			TryShowPreviewImage();
		}
		else
		{
			nameText.text = "...";
		}
	}

	/// <summary>
	/// Hides the image object when no texture is ready yet; the preview-loaded handler calls this
	/// again when one arrives.
	/// </summary>
	private void TryShowPreviewImage()
	{
		if (ResourceSingleton<WorkshopManager>.Instance.TryGetPreviewImage(new PublishedFileId_t(publishedId), out var tex))
		{
			previewImg.texture = tex;
			previewImg.gameObject.SetActive(value: true);
		}
		else
		{
			previewImg.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// RequestUserInformation returns false when the owner's name is already known, so the name is
	/// read at once. Otherwise "..." stays until a persona change triggers this again.
	/// </summary>
	private void RefreshAuthorName()
	{
		if (!SteamFriends.RequestUserInformation(new CSteamID(details.m_ulSteamIDOwner), bRequireNameOnly: true))
		{
			authorText.text = SteamFriends.GetFriendPersonaName(new CSteamID(details.m_ulSteamIDOwner));
		}
		else
		{
			authorText.text = "...";
		}
	}

	/// <summary>
	/// Each subscription here must be removed by Disable, because the events are static and would
	/// keep this card reachable.
	/// </summary>
	public void Enable()
	{
		WorkshopManager.onPreviewImageLoaded += Instance_onPreviewImageLoaded;
		WorkshopManager.onPersonaNameChange += WorkshopManager_onPersonaNameChange;
		WorkshopManager.onQueryItemCompleted += WorkshopManagerOnonQueryItemCompleted;
	}

	public void Disable()
	{
		WorkshopManager.onPreviewImageLoaded -= Instance_onPreviewImageLoaded;
		WorkshopManager.onPersonaNameChange -= WorkshopManager_onPersonaNameChange;
		WorkshopManager.onQueryItemCompleted -= WorkshopManagerOnonQueryItemCompleted;
	}

	private void WorkshopManagerOnonQueryItemCompleted(ulong obj)
	{
		if (obj == publishedId)
		{
			RefreshTitle();
			RefreshAuthorName();
		}
	}

	private void Instance_onPreviewImageLoaded(PublishedFileId_t fileId)
	{
		if (fileId.m_PublishedFileId == publishedId)
		{
			TryShowPreviewImage();
		}
	}

	/// <summary>
	/// Not filtered by user id, so any persona change re-reads this card's author name.
	/// </summary>
	private void WorkshopManager_onPersonaNameChange(ulong obj)
	{
		RefreshAuthorName();
	}

	public void Click()
	{
		this.onClick?.Invoke(details);
	}
}

/*
 * Keeps one instance's cache of item details, filled by searches and single-item queries, along
 * with the paging of the last search only. Publishing takes two steps. PublishMod records the mod
 * in publishing and submits it. OnItemUpdated, hooked up in Awake, finishes the job when Steam
 * reports that item: it saves the id and time on success, re-queries the details and raises
 * onModPublishComplete. Update must keep pumping Steam's callbacks, or no install or publish
 * completion ever arrives. The events are static while the caches belong to each instance, so
 * listeners hear every manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Steamworks;
using UnityEngine;

/// <summary>
/// The game's side of the Steam Workshop: searches and their pages, item details and metadata,
/// votes, favourites, previews, subscriptions and downloads, and publishing the player's mods. It
/// tells what happened through its events; Steam's callbacks run each frame.
/// </summary>
public class WorkshopManager : BaseMonoBehaviour
{
	/// <summary>
	/// The tag that marks a Workshop item as a mod.
	/// </summary>
	public const string MOD_TAG = "Mod";

	public static event Action onSearchCompleted;
	public static event Action<ulong> onQueryItemCompleted;
	public static event Action<SteamUGCDetails_t> onDetailsUpdated;
	public static event Action<ulong> onSubscribeEvent;
	public static event Action<ulong> onUnsubscribeEvent;
	public static event Action<ulong> onInstallEvent;
	public static event Action<ulong> onDownloadEvent;
	public static event Action<ulong> onPersonaNameChange;
	/// <summary>
	/// The bool is isNew from PublishMod; the mod's metadata was saved only when the EResult is
	/// k_EResultOK.
	/// </summary>
	public static event Action<ModEntry, ulong, EResult, bool> onModPublishComplete;
	public static event Action<ModEntry, ulong, EResult> onModUnpublishComplete;
	public static event Action<ulong, bool, bool> onScenarioRated;
	public static event Action<PublishedFileId_t> onPreviewImageLoaded;

	/// <summary>
	/// Keyed by raw item id. Every search and QueryItem overwrites entries, only UnpublishMod
	/// removes one, and an entry can hold a File Not Found result.
	/// </summary>
	Dictionary<ulong, SteamUGCDetails_t> detailsDict = new Dictionary<ulong, SteamUGCDetails_t>();
	/// <summary>
	/// Filled on the first successful TryGetPreviewImage for each item and never emptied, so a
	/// later change to an item's preview is not reloaded.
	/// </summary>
	Dictionary<ulong, Texture> previewImages = new Dictionary<ulong, Texture>();
	List<SteamUGCDetails_t> searchResults = new List<SteamUGCDetails_t>();
	uint searchPage;
	uint searchTotal;
	/// <summary>
	/// Empty until QueryFavourites runs; changes made outside SetFavourited show only after the
	/// next QueryFavourites.
	/// </summary>
	HashSet<ulong> favourites = new HashSet<ulong>();
	/// <summary>
	/// The mods being published, by the item they go to; each is done when Steam says so.
	/// </summary>
	Dictionary<ulong, (ModEntry modEntry, bool isNew)> publishing = new Dictionary<ulong, (ModEntry, bool)>();

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		SteamUGC.onItemInstalled += OnItemInstalled;
		SteamUGC.onItemUpdated += OnItemUpdated;
	}

	//---------------------------------------------------------------------------------------------------
	void OnDestroy()
	{
		SteamUGC.onItemInstalled -= OnItemInstalled;
		SteamUGC.onItemUpdated -= OnItemUpdated;
	}

	//---------------------------------------------------------------------------------------------------
	void Update()
	{
		// Steam delivers its callbacks, including the installs and updates handled below, only
		// while this runs.
		SteamAPI.RunCallbacks();
	}

	//---------------------------------------------------------------------------------------------------
	void OnItemInstalled(PublishedFileId_t fileId)
	{
		// An install is raised first as a finished download and then as an install, so listeners
		// of either event hear it.
		onDownloadEvent?.Invoke(fileId.m_PublishedFileId);
		onInstallEvent?.Invoke(fileId.m_PublishedFileId);
	}

	//---------------------------------------------------------------------------------------------------
	void OnItemUpdated(PublishedFileId_t fileId, EResult result)
	{
		(ModEntry modEntry, bool isNew) entry;
		if (!publishing.TryGetValue(fileId.m_PublishedFileId, out entry))
		{
			return;
		}
		// Removed before the events run, so IsAnyPublishing already reflects it inside
		// onModPublishComplete, and a repeated callback for the item is ignored.
		publishing.Remove(fileId.m_PublishedFileId);
		if (result == EResult.k_EResultOK)
		{
			// Only on success are the item id and UTC time stored and saved; a failed update
			// leaves the saved metadata as it was.
			entry.modEntry.metaData.workshopPublishedFileId = fileId.m_PublishedFileId;
			entry.modEntry.metaData.lastPublishedDateTime = DateTime.UtcNow;
			entry.modEntry.SaveMetaData();
		}
		// Runs on success and failure alike, so onDetailsUpdated and onQueryItemCompleted fire
		// before onModPublishComplete.
		QueryItem(fileId);
		onModPublishComplete?.Invoke(entry.modEntry, fileId.m_PublishedFileId, result, entry.isNew);
	}

	#region Queries
	//---------------------------------------------------------------------------------------------------
	public void QueryAllItems(EUGCQuery queryType, uint page, string searchText, List<string> tags)
	{
		SetSearchResults(SteamUGC.QueryAllUGC(queryType, page, searchText, tags, out searchTotal), page);
	}

	//---------------------------------------------------------------------------------------------------
	public void QueryUserListType(EUserUGCList listType, uint page, List<string> tags)
	{
		SetSearchResults(SteamUGC.QueryUserUGC(listType, page, tags, out searchTotal), page);
	}

	//---------------------------------------------------------------------------------------------------
	void SetSearchResults(List<SteamUGCDetails_t> results, uint page)
	{
		searchResults = results;
		searchPage = Math.Max(1, page);
		foreach (SteamUGCDetails_t details in results)
		{
			// Caching each result lets TryGetDetails answer for any item a search showed, without
			// a separate QueryItem.
			detailsDict[details.m_nPublishedFileId.m_PublishedFileId] = details;
		}
		onSearchCompleted?.Invoke();
	}

	public List<SteamUGCDetails_t> GetSearchResults() => searchResults;
	/// <summary>
	/// True while the pages seen hold fewer than the total. With 50 per page and 120 matches, page
	/// 2 gives 100 &lt; 120, which is true, and page 3 gives 150, which is false.
	/// </summary>
	public bool HasNextPage() => searchPage * Constants.kNumUGCResultsPerPage < searchTotal;
	public uint GetSearchResultsPerPage() => Constants.kNumUGCResultsPerPage;
	public uint GetTotalSearchResultCount() => searchTotal;

	//---------------------------------------------------------------------------------------------------
	public void QueryItem(ulong publishedFileId)
	{
		QueryItem(new PublishedFileId_t(publishedFileId));
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Fetches the item's details; those of an item that is not on the Workshop say File Not Found.
	/// </summary>
	public void QueryItem(PublishedFileId_t fileId)
	{
		// Cached whatever the result, so TryGetDetails also succeeds for an item that is not on
		// the Workshop; TryGetDetailExists screens those out.
		SteamUGCDetails_t details = SteamUGC.GetDetails(fileId);
		detailsDict[fileId.m_PublishedFileId] = details;
		onDetailsUpdated?.Invoke(details);
		onQueryItemCompleted?.Invoke(fileId.m_PublishedFileId);
	}

	public bool TryGetDetails(ulong publishedFileId, out SteamUGCDetails_t details) => detailsDict.TryGetValue(publishedFileId, out details);

	/// <summary>
	/// The item's details, when they were fetched and the item exists.
	/// </summary>
	public bool TryGetDetailExists(ulong publishedFileId, out SteamUGCDetails_t details)
	{
		return TryGetDetails(publishedFileId, out details) && details.m_eResult == EResult.k_EResultOK;
	}

	public SteamUGCDetails_t GetDetails(ulong publishedFileId) => detailsDict[publishedFileId];

	//---------------------------------------------------------------------------------------------------
	public bool TryGetMetadata(ulong publishedFileId, out string metadata)
	{
		// Only ids already in the details cache are looked up, so an uncached item gives false and
		// null even when it exists.
		SteamUGC.Item item = detailsDict.ContainsKey(publishedFileId) ? SteamUGC.GetItem(publishedFileId) : null;
		metadata = item?.Metadata;
		return item != null;
	}

	public string GetMetadata(ulong publishedFileId) => TryGetMetadata(publishedFileId, out string metadata) ? metadata : null;

	//---------------------------------------------------------------------------------------------------
	public bool TryGetChildren(ulong publishedFileId, out List<ulong> children)
	{
		// Needs no cached details. A missing item gives false with children null, and an item
		// without children gives false with an empty list.
		children = SteamUGC.GetItem(publishedFileId)?.Children;
		return children != null && children.Count > 0;
	}
	#endregion

	#region Votes and favourites
	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Asks for the player's vote on the item; onScenarioRated answers.
	/// </summary>
	public void GetUserItemVote(ulong publishedFileId)
	{
		SteamUGC.GetUserItemVote(new PublishedFileId_t(publishedFileId), out bool votedUp, out bool votedDown);
		onScenarioRated?.Invoke(publishedFileId, votedUp, votedDown);
	}

	//---------------------------------------------------------------------------------------------------
	public void SetUserItemVote(ulong publishedFileId, bool voteup)
	{
		// The order matters: vote first, then re-query so the cached counts include the vote, then
		// report the player's vote through onScenarioRated.
		SteamUGC.SetUserItemVote(new PublishedFileId_t(publishedFileId), voteup);
		QueryItem(publishedFileId);
		GetUserItemVote(publishedFileId);
	}

	//---------------------------------------------------------------------------------------------------
	public void QueryFavourites()
	{
		favourites = new HashSet<ulong>(SteamUGC.GetFavourites());
	}

	public bool IsFavourited(ulong publishedFileId) => favourites.Contains(publishedFileId);

	//---------------------------------------------------------------------------------------------------
	public void SetFavourited(ulong publishedFileId, bool isFavourited)
	{
		if (isFavourited)
		{
			SteamUGC.AddItemToFavorites(new PublishedFileId_t(publishedFileId));
		}
		else
		{
			SteamUGC.RemoveItemFromFavorites(new PublishedFileId_t(publishedFileId));
		}
		// Re-reads the list instead of editing the set, so the set matches what Steam stored.
		QueryFavourites();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Stars out of five: the share of votes that are up.
	/// </summary>
	public static int GetVoteRating(SteamUGCDetails_t details)
	{
		uint votes = details.m_unVotesUp + details.m_unVotesDown;
		// No votes gives 0 instead of dividing by zero. With 7 up and 3 down, 5 * 7 / 10 = 3.5,
		// which Mathf.RoundToInt rounds to the even 4; with 1 up and 1 down, 2.5 rounds to 2.
		return votes == 0 ? 0 : Mathf.RoundToInt(5f * details.m_unVotesUp / votes);
	}
	#endregion

	#region Previews
	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The item's preview picture; onPreviewImageLoaded tells when one is loaded.
	/// </summary>
	public Texture GetPreviewImage(PublishedFileId_t fileId)
	{
		Texture texture;
		TryGetPreviewImage(fileId, out texture);
		return texture;
	}

	//---------------------------------------------------------------------------------------------------
	public bool TryGetPreviewImage(PublishedFileId_t fileId, out Texture texture)
	{
		// A cached texture is returned without asking Steam, so onPreviewImageLoaded fires at most
		// once per item.
		if (previewImages.TryGetValue(fileId.m_PublishedFileId, out texture))
		{
			return true;
		}
		string file = SteamUGC.GetPreviewFile(fileId);
		if (file == null)
		{
			return false;
		}
		// Cached before the event fires, so a listener that calls GetPreviewImage gets this same
		// texture.
		texture = previewImages[fileId.m_PublishedFileId] = new Texture2D(1, 1) { name = Path.GetFileName(file) };
		onPreviewImageLoaded?.Invoke(fileId);
		return true;
	}
	#endregion

	#region Subscriptions and downloads
	//---------------------------------------------------------------------------------------------------
	public bool CheckItemState(ulong publishedFileId, EItemState state)
	{
		// True when any of the given flags is set, so Installed | NeedsUpdate is true for an
		// installed item even when it is up to date.
		return (SteamUGC.GetItemState(new PublishedFileId_t(publishedFileId)) & state) != 0;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// How much of the item's download is done, from 0 to 1.
	/// </summary>
	public float CheckDownloadProgress(ulong publishedFileId)
	{
		SteamUGC.GetItemDownloadInfo(new PublishedFileId_t(publishedFileId), out ulong downloaded, out ulong total);
		// A total of 0 gives 0 instead of dividing by zero; 25 of 100 bytes gives 0.25.
		return total > 0 ? downloaded / (float)total : 0f;
	}

	public void StartDownload(ulong publishedFileId)
	{
		SteamUGC.DownloadItem(new PublishedFileId_t(publishedFileId), true);
	}

	//---------------------------------------------------------------------------------------------------
	public void SubscribeItem(ulong publishedFileId)
	{
		SteamUGC.SubscribeItem(new PublishedFileId_t(publishedFileId));
		// Raised right after the request, not after Steam confirms it; the same holds for
		// unsubscribing.
		onSubscribeEvent?.Invoke(publishedFileId);
	}

	//---------------------------------------------------------------------------------------------------
	public void UnsubscribeItem(ulong publishedFileId)
	{
		SteamUGC.UnsubscribeItem(new PublishedFileId_t(publishedFileId));
		onUnsubscribeEvent?.Invoke(publishedFileId);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Where the installed item's files are.
	/// </summary>
	public string GetWorkshopFolder(PublishedFileId_t fileId)
	{
		// The call's bool is dropped, so check CheckItemState for Installed before using the
		// folder.
		SteamUGC.GetItemInstallInfo(fileId, out string folder);
		return folder;
	}
	#endregion

	#region Publishing
	//---------------------------------------------------------------------------------------------------
	public bool IsAnyPublishing()
	{
		return publishing.Count > 0;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Uploads the mod's folder, title, description, thumbnail, metadata and change notes, to a new
	/// item or to the one it was published to; onModPublishComplete tells when it is done.
	/// </summary>
	public void PublishMod(ModEntry modEntry, int visibility, string changeNotes)
	{
		// Also creates a new item when the recorded one is gone from the Workshop, for example
		// after it was deleted elsewhere.
		bool isNew = !modEntry.IsPublished() || SteamUGC.GetItem(modEntry.workshopPublishedFileId) == null;
		PublishedFileId_t fileId = isNew ? SteamUGC.CreateItem() : new PublishedFileId_t(modEntry.workshopPublishedFileId);
		modEntry.metaData.workshopVisibility = visibility;
		var metadata = new ModWorkshopMetaData { version = modEntry.metaData.version, gameBundleVersion = ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion };
		string thumbnail = Path.Combine(modEntry.folder, ModEntry.THUMBNAIL_FILE);
		// Publishing the same item again before it is reported overwrites this entry, so only one
		// completion is raised for both.
		publishing[fileId.m_PublishedFileId] = (modEntry, isNew);
		// MOD_TAG is the only tag and the thumbnail is sent only when its file exists. The
		// visibility int is cast straight to Steam's enum, so it must be one of that enum's
		// values.
		SteamUGC.SubmitItemUpdate(fileId, modEntry.metaData.title, modEntry.metaData.description, new List<string> { MOD_TAG }, metadata.EncodeToStr(),
			(ERemoteStoragePublishedFileVisibility)visibility, modEntry.folder, File.Exists(thumbnail) ? thumbnail : null, changeNotes);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Takes the mod's item off the Workshop; the mod is then unpublished.
	/// </summary>
	public void UnpublishMod(ModEntry modEntry, ulong publishedFileId)
	{
		// Steam's bool becomes OK or File Not Found, and the mod is reset locally either way, so a
		// mod whose item was already gone is still unpublished.
		EResult result = SteamUGC.DeleteItem(new PublishedFileId_t(publishedFileId)) ? EResult.k_EResultOK : EResult.k_EResultFileNotFound;
		detailsDict.Remove(publishedFileId);
		modEntry.metaData.workshopPublishedFileId = 0;
		modEntry.metaData.lastPublishedDateTime = DateTime.MinValue;
		modEntry.SaveMetaData();
		onModUnpublishComplete?.Invoke(modEntry, publishedFileId, result);
	}
	#endregion
}

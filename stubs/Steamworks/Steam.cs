// Stand-in for Steam through Steamworks.NET: the local user, friends' persona names from a table,
// the overlay (it remembers the last page), DLC ownership (never owned unless a test says so) and
// the Workshop (SteamUGC) as a folder of items with the local user's subscriptions, installs,
// downloads, votes and favourites. SteamAPI.RunCallbacks advances downloads and uploads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace Steamworks
{
	public static class SteamAPI
	{
		/// <summary>
		/// Steamworks.NET's RunCallbacks dispatches all pending Steam callbacks; this one only
		/// advances this stub's pending Workshop uploads and downloads.
		/// </summary>
		public static void RunCallbacks()
		{
			SteamUGC.Advance();
		}
	}

	public static class SteamUser
	{
		public static readonly CSteamID localUser = new CSteamID(76561190000000001);
	}

	public static class SteamFriends
	{
		/// <summary>The persona names Steam knows, by Steam id.</summary>
		public static Dictionary<ulong, string> personaNames { get; } = new Dictionary<ulong, string> { { SteamUser.localUser.m_SteamID, "Player" } };

		/// <summary>The last page the overlay was asked to show.</summary>
		public static string lastWebPage { get; private set; }

		/// <summary>
		/// Unlike Steamworks.NET, this opens no overlay; it only records the URL, and eMode is
		/// ignored.
		/// </summary>
		public static void ActivateGameOverlayToWebPage(string pchURL, EActivateGameOverlayToWebPageMode eMode = EActivateGameOverlayToWebPageMode.k_EActivateGameOverlayToWebPageMode_Default)
		{
			lastWebPage = pchURL;
		}

		/// <summary>True when the name is not known yet and will come later; here names are known or never come.</summary>
		public static bool RequestUserInformation(CSteamID steamIDUser, bool bRequireNameOnly)
		{
			return false;
		}

		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return personaNames.TryGetValue(steamIDFriend.m_SteamID, out string name) ? name : "[unknown]";
		}
	}

	public static class SteamApps
	{
		static readonly HashSet<uint> ownedDlcs = new HashSet<uint>();

		public static bool BIsDlcInstalled(AppId_t appID) => ownedDlcs.Contains(appID.m_AppId);

		/// <summary>For tests only: the user owns the DLC, or not.</summary>
		internal static void SetDlcOwned(AppId_t appID, bool isOwned)
		{
			if (isOwned) ownedDlcs.Add(appID.m_AppId);
			else ownedDlcs.Remove(appID.m_AppId);
		}
	}

	/// <summary>
	/// The Workshop: items under Application.persistentDataPath/SteamWorkshop/items/ID (item.json,
	/// content/, preview.png), and the local user's state in user.json. Everything is read from disk on
	/// each call.
	/// </summary>
	public static class SteamUGC
	{
		const float DOWNLOAD_STEP = 0.25f;

		public class Item
		{
			public ulong Id { get; set; }
			public string Title { get; set; } = "";
			public string Description { get; set; } = "";
			public List<string> Tags { get; set; } = new List<string>();
			public ulong Owner { get; set; }
			public uint TimeCreated { get; set; }
			public uint TimeUpdated { get; set; }
			public uint VotesUp { get; set; }
			public uint VotesDown { get; set; }
			public int Visibility { get; set; }
			public string Metadata { get; set; } = "";
			public List<ulong> Children { get; set; } = new List<ulong>();
			public int Subscriptions { get; set; }
			/// <summary>Each update's change notes, oldest first.</summary>
			public List<string> ChangeNotes { get; set; } = new List<string>();
		}

		class UserState
		{
			public List<ulong> Subscribed { get; set; } = new List<ulong>();
			public Dictionary<ulong, uint> Installed { get; set; } = new Dictionary<ulong, uint>();
			public Dictionary<ulong, float> Downloading { get; set; } = new Dictionary<ulong, float>();
			public Dictionary<ulong, bool> Votes { get; set; } = new Dictionary<ulong, bool>();
			public List<ulong> Favourites { get; set; } = new List<ulong>();
		}

		class Update
		{
			public ulong id;
			public Item item;
			public string contentFolder;
			public string previewFile;
		}

		static readonly List<Update> pendingUpdates = new List<Update>();

		/// <summary>An item finished downloading and is installed.</summary>
		public static event Action<PublishedFileId_t> onItemInstalled;
		/// <summary>An update was submitted and is now on the Workshop.</summary>
		public static event Action<PublishedFileId_t, EResult> onItemUpdated;

		public static string Root => Path.Combine(Application.persistentDataPath, "SteamWorkshop");
		static string ItemFolder(ulong id) => Path.Combine(Root, "items", id.ToString());
		static string UserFile => Path.Combine(Root, "user.json");

		// ---- store ------------------------------------------------------------------------

		public static IEnumerable<Item> AllItems()
		{
			string items = Path.Combine(Root, "items");
			if (!Directory.Exists(items)) return Enumerable.Empty<Item>();
			return Directory.GetDirectories(items).Select(d => Path.Combine(d, "item.json")).Where(File.Exists)
				.Select(f => JsonSerializer.Deserialize<Item>(File.ReadAllText(f))).ToList();
		}

		public static Item GetItem(ulong id)
		{
			string file = Path.Combine(ItemFolder(id), "item.json");
			return File.Exists(file) ? JsonSerializer.Deserialize<Item>(File.ReadAllText(file)) : null;
		}

		/// <summary>Puts an item on the Workshop, with the files of a content folder and a preview.</summary>
		public static void SaveItem(Item item, string contentFolder = null, string previewFile = null)
		{
			string folder = ItemFolder(item.Id);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "item.json"), JsonSerializer.Serialize(item));
			if (contentFolder != null)
			{
				CopyFolder(contentFolder, Path.Combine(folder, "content"));
			}
			if (previewFile != null)
			{
				File.Copy(previewFile, Path.Combine(folder, "preview.png"), true);
			}
		}

		static UserState LoadUser()
		{
			return File.Exists(UserFile) ? JsonSerializer.Deserialize<UserState>(File.ReadAllText(UserFile)) : new UserState();
		}

		static void SaveUser(UserState user)
		{
			Directory.CreateDirectory(Root);
			File.WriteAllText(UserFile, JsonSerializer.Serialize(user));
		}

		static void CopyFolder(string from, string to)
		{
			if (Directory.Exists(to)) Directory.Delete(to, true);
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(to, Path.GetRelativePath(from, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target, true);
			}
		}

		public static SteamUGCDetails_t GetDetails(Item item)
		{
			return new SteamUGCDetails_t
			{
				m_nPublishedFileId = new PublishedFileId_t(item.Id),
				m_eResult = EResult.k_EResultOK,
				m_rgchTitle = item.Title,
				m_rgchDescription = item.Description,
				m_rgchTags = string.Join(",", item.Tags),
				m_ulSteamIDOwner = item.Owner,
				m_rtimeCreated = item.TimeCreated,
				m_rtimeUpdated = item.TimeUpdated,
				m_unVotesUp = item.VotesUp,
				m_unVotesDown = item.VotesDown,
			};
		}

		/// <summary>The details a query answers: an item not on the Workshop answers its id, empty texts and File Not Found.</summary>
		public static SteamUGCDetails_t GetDetails(PublishedFileId_t id)
		{
			Item item = GetItem(id.m_PublishedFileId);
			return item != null ? GetDetails(item) : new SteamUGCDetails_t { m_nPublishedFileId = id, m_eResult = EResult.k_EResultFileNotFound, m_rgchTitle = "", m_rgchDescription = "", m_rgchTags = "" };
		}

		// ---- queries ----------------------------------------------------------------------

		/// <summary>
		/// Public items with every tag and the text in title or description, in the order asked for,
		/// one page (from 1) of Constants.kNumUGCResultsPerPage; total is how many match.
		/// </summary>
		public static List<SteamUGCDetails_t> QueryAllUGC(EUGCQuery eQueryType, uint unPage, string pchSearchText, List<string> tags, out uint total)
		{
			var items = AllItems().Where(i => i.Visibility == (int)ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic || i.Owner == SteamUser.localUser.m_SteamID);
			if (!string.IsNullOrEmpty(pchSearchText))
			{
				items = items.Where(i => i.Title.Contains(pchSearchText, StringComparison.OrdinalIgnoreCase) || i.Description.Contains(pchSearchText, StringComparison.OrdinalIgnoreCase));
			}
			items = Order(Tagged(items, tags), eQueryType);
			return Page(items.ToList(), unPage, out total);
		}

		/// <summary>The local user's subscribed or favourite items with every tag, newest first.</summary>
		public static List<SteamUGCDetails_t> QueryUserUGC(EUserUGCList eListType, uint unPage, List<string> tags, out uint total)
		{
			UserState user = LoadUser();
			var ids = eListType == EUserUGCList.k_EUserUGCList_Subscribed ? user.Subscribed : user.Favourites;
			var items = Tagged(AllItems().Where(i => ids.Contains(i.Id)), tags).OrderByDescending(i => i.TimeCreated);
			return Page(items.ToList(), unPage, out total);
		}

		static IEnumerable<Item> Tagged(IEnumerable<Item> items, List<string> tags)
		{
			return tags == null ? items : items.Where(i => tags.All(t => i.Tags.Contains(t)));
		}

		static IEnumerable<Item> Order(IEnumerable<Item> items, EUGCQuery eQueryType)
		{
			switch (eQueryType)
			{
				case EUGCQuery.k_EUGCQuery_RankedByPublicationDate: return items.OrderByDescending(i => i.TimeCreated).ThenBy(i => i.Id);
				case EUGCQuery.k_EUGCQuery_RankedByTotalUniqueSubscriptions: return items.OrderByDescending(i => i.Subscriptions).ThenBy(i => i.Id);
				default: return items.OrderByDescending(i => (long)i.VotesUp - i.VotesDown).ThenBy(i => i.Id);
			}
		}

		static List<SteamUGCDetails_t> Page(List<Item> items, uint unPage, out uint total)
		{
			total = (uint)items.Count;
			return items.Skip((int)((Math.Max(1, unPage) - 1) * Constants.kNumUGCResultsPerPage)).Take((int)Constants.kNumUGCResultsPerPage).Select(GetDetails).ToList();
		}

		// ---- the local user's state ------------------------------------------------------------

		public static EItemState GetItemState(PublishedFileId_t nPublishedFileID)
		{
			ulong id = nPublishedFileID.m_PublishedFileId;
			UserState user = LoadUser();
			EItemState state = EItemState.k_EItemStateNone;
			if (user.Subscribed.Contains(id)) state |= EItemState.k_EItemStateSubscribed;
			if (user.Installed.TryGetValue(id, out uint installedTime))
			{
				state |= EItemState.k_EItemStateInstalled;
				Item item = GetItem(id);
				if (item != null && item.TimeUpdated > installedTime) state |= EItemState.k_EItemStateNeedsUpdate;
			}
			if (user.Downloading.TryGetValue(id, out float progress))
			{
				state |= progress > 0f ? EItemState.k_EItemStateDownloading : EItemState.k_EItemStateDownloadPending;
			}
			return state;
		}

		public static bool GetItemDownloadInfo(PublishedFileId_t nPublishedFileID, out ulong punBytesDownloaded, out ulong punBytesTotal)
		{
			// Steam reports real byte counts, but this stub always reports a total of 100, so
			// downloaded is progress in hundredths and the return is always true.
			punBytesTotal = 100;
			punBytesDownloaded = LoadUser().Downloading.TryGetValue(nPublishedFileID.m_PublishedFileId, out float progress) ? (ulong)(progress * 100) : 0;
			return true;
		}

		/// <summary>
		/// Steamworks.NET's version also takes a folder buffer size and returns the size on disk
		/// and a timestamp; this stub gives only the folder.
		/// </summary>
		public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out string pchFolder)
		{
			pchFolder = Path.Combine(Root, "installed", nPublishedFileID.ToString());
			return LoadUser().Installed.ContainsKey(nPublishedFileID.m_PublishedFileId);
		}

		/// <summary>Starts downloading the item; RunCallbacks brings it in a quarter at a time.</summary>
		public static bool DownloadItem(PublishedFileId_t nPublishedFileID, bool bHighPriority)
		{
			if (GetItem(nPublishedFileID.m_PublishedFileId) == null) return false;
			UserState user = LoadUser();
			user.Downloading[nPublishedFileID.m_PublishedFileId] = 0f;
			SaveUser(user);
			return true;
		}

		/// <summary>
		/// In Steamworks.NET this returns a SteamAPICall_t whose result arrives later. Here the
		/// subscription, the item's subscription count and the download start all happen at once,
		/// and a missing item is ignored.
		/// </summary>
		public static void SubscribeItem(PublishedFileId_t nPublishedFileID)
		{
			ulong id = nPublishedFileID.m_PublishedFileId;
			Item item = GetItem(id);
			UserState user = LoadUser();
			if (item == null || user.Subscribed.Contains(id)) return;
			user.Subscribed.Add(id);
			SaveUser(user);
			item.Subscriptions++;
			SaveItem(item);
			DownloadItem(nPublishedFileID, true);
		}

		public static void UnsubscribeItem(PublishedFileId_t nPublishedFileID)
		{
			ulong id = nPublishedFileID.m_PublishedFileId;
			UserState user = LoadUser();
			if (!user.Subscribed.Remove(id)) return;
			user.Installed.Remove(id);
			user.Downloading.Remove(id);
			SaveUser(user);
			string installed = Path.Combine(Root, "installed", id.ToString());
			if (Directory.Exists(installed)) Directory.Delete(installed, true);
			Item item = GetItem(id);
			if (item != null)
			{
				item.Subscriptions = Math.Max(0, item.Subscriptions - 1);
				SaveItem(item);
			}
		}

		/// <summary>The local user's vote: up, down, or neither.</summary>
		public static void GetUserItemVote(PublishedFileId_t nPublishedFileID, out bool bVotedUp, out bool bVotedDown)
		{
			// Steamworks.NET asks for the vote asynchronously and answers in a later
			// GetUserItemVoteResult_t; this stub reads it at once into the out parameters.
			bool known = LoadUser().Votes.TryGetValue(nPublishedFileID.m_PublishedFileId, out bool up);
			bVotedUp = known && up;
			bVotedDown = known && !up;
		}

		/// <summary>Votes, replacing the local user's earlier vote in the item's counts.</summary>
		public static void SetUserItemVote(PublishedFileId_t nPublishedFileID, bool bVoteUp)
		{
			ulong id = nPublishedFileID.m_PublishedFileId;
			Item item = GetItem(id);
			if (item == null) return;
			UserState user = LoadUser();
			if (user.Votes.TryGetValue(id, out bool before))
			{
				if (before) item.VotesUp--;
				else item.VotesDown--;
			}
			if (bVoteUp) item.VotesUp++;
			else item.VotesDown++;
			user.Votes[id] = bVoteUp;
			SaveUser(user);
			SaveItem(item);
		}

		/// <summary>
		/// Steamworks.NET's favourite calls also take an AppId_t and return a SteamAPICall_t; this
		/// stub takes only the item.
		/// </summary>
		public static void AddItemToFavorites(PublishedFileId_t nPublishedFileID)
		{
			UserState user = LoadUser();
			if (!user.Favourites.Contains(nPublishedFileID.m_PublishedFileId)) user.Favourites.Add(nPublishedFileID.m_PublishedFileId);
			SaveUser(user);
		}

		public static void RemoveItemFromFavorites(PublishedFileId_t nPublishedFileID)
		{
			UserState user = LoadUser();
			user.Favourites.Remove(nPublishedFileID.m_PublishedFileId);
			SaveUser(user);
		}

		public static List<ulong> GetFavourites() => LoadUser().Favourites;
		public static List<ulong> GetSubscribedItems() => LoadUser().Subscribed;

		/// <summary>The preview picture's file; null when the item has none.</summary>
		public static string GetPreviewFile(PublishedFileId_t nPublishedFileID)
		{
			string file = Path.Combine(ItemFolder(nPublishedFileID.m_PublishedFileId), "preview.png");
			return File.Exists(file) ? file : null;
		}

		// ---- publishing ---------------------------------------------------------------------

		public static PublishedFileId_t CreateItem()
		{
			// Steamworks.NET's CreateItem takes an app id and a file type, and the new id arrives
			// later in a CreateItemResult_t. Here the id, one above the highest stored id, is
			// returned at once.
			ulong id = AllItems().Select(i => i.Id).DefaultIfEmpty(1000000UL).Max() + 1;
			SaveItem(new Item { Id = id, Owner = SteamUser.localUser.m_SteamID, TimeCreated = Now(), TimeUpdated = Now(), Visibility = (int)ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPrivate });
			return new PublishedFileId_t(id);
		}

		/// <summary>Uploads the item's new details and content; it is on the Workshop at the next RunCallbacks.</summary>
		public static void SubmitItemUpdate(PublishedFileId_t nPublishedFileID, string title, string description, List<string> tags, string metadata, ERemoteStoragePublishedFileVisibility visibility, string contentFolder, string previewFile, string changeNote)
		{
			// Steamworks.NET splits this into StartItemUpdate, the SetItem setters and
			// SubmitItemUpdate with a handle; this stub takes everything in one call.
			Item item = GetItem(nPublishedFileID.m_PublishedFileId);
			item.Title = title;
			item.Description = description;
			item.Tags = tags;
			item.Metadata = metadata;
			item.Visibility = (int)visibility;
			item.ChangeNotes.Add(changeNote);
			item.TimeUpdated = Math.Max(Now(), item.TimeUpdated + 1);
			pendingUpdates.Add(new Update { id = item.Id, item = item, contentFolder = contentFolder, previewFile = previewFile });
		}

		public static bool DeleteItem(PublishedFileId_t nPublishedFileID)
		{
			string folder = ItemFolder(nPublishedFileID.m_PublishedFileId);
			if (!Directory.Exists(folder)) return false;
			Directory.Delete(folder, true);
			return true;
		}

		static uint Now() => (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		internal static void Advance()
		{
			foreach (Update update in pendingUpdates.ToList())
			{
				pendingUpdates.Remove(update);
				SaveItem(update.item, update.contentFolder, update.previewFile);
				onItemUpdated?.Invoke(new PublishedFileId_t(update.id), EResult.k_EResultOK);
			}
			UserState user = LoadUser();
			if (user.Downloading.Count == 0)
			{
				return;
			}
			var finished = new List<ulong>();
			foreach (ulong id in user.Downloading.Keys.ToList())
			{
				// Every download here takes exactly four RunCallbacks, whatever the item's size.
				user.Downloading[id] = Math.Min(1f, user.Downloading[id] + DOWNLOAD_STEP);
				if (user.Downloading[id] >= 1f)
				{
					Item item = GetItem(id);
					string content = Path.Combine(ItemFolder(id), "content");
					string installed = Path.Combine(Root, "installed", id.ToString());
					if (Directory.Exists(content)) CopyFolder(content, installed);
					else Directory.CreateDirectory(installed);
					user.Installed[id] = item != null ? item.TimeUpdated : 0;
					user.Downloading.Remove(id);
					finished.Add(id);
				}
			}
			SaveUser(user);
			foreach (ulong id in finished)
			{
				onItemInstalled?.Invoke(new PublishedFileId_t(id));
			}
		}
	}
}

// Stand-in for Steamworks.NET's types: constants, ids, Workshop item details and the enums the game uses.
using System;

namespace Steamworks
{
	public static class Constants
	{
		public const uint kNumUGCResultsPerPage = 50;
	}

	public struct CSteamID
	{
		public ulong m_SteamID;

		public CSteamID(ulong id)
		{
			m_SteamID = id;
		}
	}

	public struct AppId_t
	{
		public uint m_AppId;

		public AppId_t(uint id)
		{
			m_AppId = id;
		}
	}

	public struct PublishedFileId_t : IEquatable<PublishedFileId_t>
	{
		public ulong m_PublishedFileId;

		public PublishedFileId_t(ulong id)
		{
			m_PublishedFileId = id;
		}

		public static bool operator ==(PublishedFileId_t a, PublishedFileId_t b) => a.m_PublishedFileId == b.m_PublishedFileId;
		public static bool operator !=(PublishedFileId_t a, PublishedFileId_t b) => !(a == b);
		public bool Equals(PublishedFileId_t other) => this == other;
		public override bool Equals(object obj) => obj is PublishedFileId_t other && this == other;
		public override int GetHashCode() => m_PublishedFileId.GetHashCode();
		public override string ToString() => m_PublishedFileId.ToString();
	}

	/// <summary>A Workshop item as a query returns it.</summary>
	public struct SteamUGCDetails_t
	{
		/// <summary>
		/// Steamworks.NET's struct has more fields, such as the creator app id.
		/// </summary>
		public PublishedFileId_t m_nPublishedFileId;
		public EResult m_eResult;
		public string m_rgchTitle;
		public string m_rgchDescription;
		/// <summary>The tags, separated by commas.</summary>
		public string m_rgchTags;
		public ulong m_ulSteamIDOwner;
		public uint m_rtimeCreated;
		public uint m_rtimeUpdated;
		public uint m_unVotesUp;
		public uint m_unVotesDown;

		public override string ToString() => m_nPublishedFileId + " " + m_rgchTitle;
	}

	public struct PersonaStateChange_t
	{
	}

	[Flags]
	public enum EItemState
	{
		k_EItemStateNone = 0,
		k_EItemStateSubscribed = 1,
		/// <summary>
		/// This stub leaves out k_EItemStateLegacyItem, which is 2 in Steamworks.NET.
		/// </summary>
		k_EItemStateInstalled = 4,
		k_EItemStateNeedsUpdate = 8,
		k_EItemStateDownloading = 16,
		k_EItemStateDownloadPending = 32,
	}

	public enum EUGCQuery
	{
		k_EUGCQuery_RankedByVote = 0,
		k_EUGCQuery_RankedByPublicationDate = 1,
		k_EUGCQuery_RankedByTotalUniqueSubscriptions = 12,
	}

	public enum EUserUGCList
	{
		k_EUserUGCList_Subscribed = 6,
		/// <summary>
		/// Favorited is 8 here, but 5 in Steamworks.NET, where 8 is Followed.
		/// </summary>
		k_EUserUGCList_Favorited = 8,
	}

	public enum ERemoteStoragePublishedFileVisibility
	{
		k_ERemoteStoragePublishedFileVisibilityPublic = 0,
		k_ERemoteStoragePublishedFileVisibilityFriendsOnly = 1,
		k_ERemoteStoragePublishedFileVisibilityPrivate = 2,
	}

	public enum EResult
	{
		k_EResultOK = 1,
		k_EResultFileNotFound = 9,
	}

	public enum EActivateGameOverlayToWebPageMode
	{
		k_EActivateGameOverlayToWebPageMode_Default = 0,
	}
}

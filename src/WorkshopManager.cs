using System.Collections.Generic;

/// <summary>
/// The game's side of the Steam Workshop.
/// </summary>
public class WorkshopManager : BaseMonoBehaviour
{
	/// <summary>
	/// The items asked about, whose details are fetched from the Workshop.
	/// </summary>
	public HashSet<ulong> queriedPublishedFileIds = new HashSet<ulong>();

	public void QueryItem(ulong publishedFileId)
	{
		queriedPublishedFileIds.Add(publishedFileId);
	}
}

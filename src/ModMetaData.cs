using System;

/// <summary>
/// What mod.json holds: the mod's title, description and version, and where it is published.
/// </summary>
public class ModMetaData
{
	public string title = "";
	public string description = "";
	public string version = "";
	public ulong workshopPublishedFileId;
	public int workshopVisibility;
	public DateTime lastPublishedDateTime = DateTime.MinValue;
}

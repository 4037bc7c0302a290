using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A mod: a folder with mod.json (title, description, version, and where it is published) and
/// thumbnail.png, and codex.json to change the game's codex. Local mods are the player's own under
/// persistentDataPath/MyScenarios; workshop mods are the installed items the player is subscribed to.
/// </summary>
public class ModEntry
{
	public enum Type
	{
		Workshop,
		Local,
		Core,
		MapEmbedded,
	}

	public const string META_FILE = "mod.json";
	public const string THUMBNAIL_FILE = "thumbnail.png";
	public const string CODEX_FILE = "codex.json";

	public string id;
	public Type type;
	public string folder;
	public ModMetaData metaData;
	public Texture2D thumbnail;
	public DateTime lastUpdatedDateTime;
	public DateTime lastUpdatedMetaDateTime;

	/// <summary>
	/// The Workshop item: a Workshop mod's own id, else the item the mod was published to (0 for none).
	/// </summary>
	public ulong workshopPublishedFileId => type == Type.Workshop ? ulong.Parse(id) : metaData != null ? metaData.workshopPublishedFileId : 0;
	public int workshopVisibility => metaData != null ? metaData.workshopVisibility : 0;
	public DateTime lastPublishedDateTime => metaData != null ? metaData.lastPublishedDateTime : DateTime.MinValue;

	public ModEntry(string id, Type type, string folder)
	{
		this.id = id;
		this.type = type;
		this.folder = folder;
		RefreshAll();
	}

	/// <summary>
	/// Reads the mod from its folder again: its metadata (null when it cannot be read), thumbnail
	/// and when its files last changed.
	/// </summary>
	public void RefreshAll()
	{
		string metaFile = Path.Combine(folder, META_FILE);
		try
		{
			metaData = JsonConvert.DeserializeObject<ModMetaData>(File.ReadAllText(metaFile));
		}
		catch (Exception)
		{
			metaData = null;
		}
		lastUpdatedMetaDateTime = File.Exists(metaFile) ? File.GetLastWriteTimeUtc(metaFile) : DateTime.MinValue;
		thumbnail = null;
		if (File.Exists(Path.Combine(folder, THUMBNAIL_FILE)))
		{
			thumbnail = new Texture2D(1, 1) { name = id };
			thumbnail.LoadImage(File.ReadAllBytes(Path.Combine(folder, THUMBNAIL_FILE)));
		}
		lastUpdatedDateTime = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
			.Where(file => Path.GetFileName(file) != META_FILE)
			.Select(File.GetLastWriteTimeUtc).DefaultIfEmpty(lastUpdatedMetaDateTime).Max();
	}

	/// <summary>
	/// Writes the metadata back to mod.json.
	/// </summary>
	public void SaveMetaData()
	{
		File.WriteAllText(Path.Combine(folder, META_FILE), JsonConvert.SerializeObject(metaData, Formatting.Indented));
		RefreshAll();
	}

	public bool IsPublished()
	{
		return workshopPublishedFileId != 0;
	}

	/// <summary>
	/// Published, and its files changed since.
	/// </summary>
	public bool HasUnpublishedChanges()
	{
		return IsPublished() && lastUpdatedDateTime > lastPublishedDateTime;
	}

	public string GetUniqueId()
	{
		return GetScenarioDataUniqueId(id, type);
	}

	public static string GetScenarioDataUniqueId(string id, Type type)
	{
		return type + "_" + id;
	}

	/// <summary>
	/// The mod's own id: the unique id without its type prefix.
	/// </summary>
	public static string GetIdFromScenarioDataUniqueId(string uniqueId)
	{
		foreach (Type type in Enum.GetValues(typeof(Type)))
		{
			if (uniqueId.StartsWith(type + "_")) return uniqueId.Substring(type.ToString().Length + 1);
		}
		return uniqueId;
	}
}

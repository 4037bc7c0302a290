using System.Collections.Generic;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;

/// <summary>
/// The mods there are: the player's local mods under persistentDataPath/MyScenarios, the folder they
/// share with the player's maps, the Workshop mods the player is subscribed to and has installed,
/// and the core mods the game ships (none).
/// </summary>
public class ModManager : BaseMonoBehaviour
{
	List<ModEntry> localMods;
	List<ModEntry> workshopMods;
	List<ModEntry> coreMods = new List<ModEntry>();

	/// <summary>
	/// Whose game a mod is looked up for: none, or the multiplayer game the player hosts.
	/// </summary>
	public enum MultiplayerMode
	{
		None,
		Host,
	}

	public static string LocalModsFolder
	{
		get
		{
			string folder = Path.Combine(Application.persistentDataPath, "MyScenarios");
			Directory.CreateDirectory(folder);
			return folder;
		}
	}

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		WorkshopManager.onInstallEvent += OnWorkshopModsChanged;
		WorkshopManager.onUnsubscribeEvent += OnWorkshopModsChanged;
	}

	//---------------------------------------------------------------------------------------------------
	void OnDestroy()
	{
		WorkshopManager.onInstallEvent -= OnWorkshopModsChanged;
		WorkshopManager.onUnsubscribeEvent -= OnWorkshopModsChanged;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// An item was installed or unsubscribed: the mods are read again when next asked for.
	/// </summary>
	void OnWorkshopModsChanged(ulong publishedFileId)
	{
		workshopMods = null;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Reads the mods from disk again.
	/// </summary>
	public void RefreshMods()
	{
		localMods = Directory.GetDirectories(LocalModsFolder).OrderBy(folder => folder)
			.Select(folder => new ModEntry(Path.GetFileName(folder), ModEntry.Type.Local, folder)).ToList();
		workshopMods = new List<ModEntry>();
		foreach (ulong id in SteamUGC.GetSubscribedItems())
		{
			string folder;
			if (SteamUGC.GetItemInstallInfo(new PublishedFileId_t(id), out folder) && File.Exists(Path.Combine(folder, ModEntry.META_FILE)))
			{
				workshopMods.Add(new ModEntry(id.ToString(), ModEntry.Type.Workshop, folder));
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	public List<ModEntry> GetMods()
	{
		if (localMods == null) RefreshMods();
		return localMods;
	}

	//---------------------------------------------------------------------------------------------------
	public List<ModEntry> GetWorkshopMods()
	{
		if (workshopMods == null) RefreshMods();
		return workshopMods;
	}

	//---------------------------------------------------------------------------------------------------
	public List<ModEntry> GetCoreMods()
	{
		return coreMods;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The mod with the unique id; null when there is none.
	/// </summary>
	public ModEntry GetMod(string uniqueId)
	{
		return GetMods().Concat(GetWorkshopMods()).Concat(coreMods).FirstOrDefault(mod => mod.GetUniqueId() == uniqueId);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A mod of a game: of the map with the published file id, or of a multiplayer game. Mods are
	/// kept on this machine only, so each is found by its unique id.
	/// </summary>
	public ModEntry GetMod(string uniqueId, ulong publishedFileId, MultiplayerMode multiplayerMode = MultiplayerMode.None, string multiplayerGameId = "")
	{
		return GetMod(uniqueId);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Deletes a local mod's folder.
	/// </summary>
	public void DeleteMod(ModEntry modEntry)
	{
		Directory.Delete(modEntry.folder, true);
		RefreshMods();
	}
}

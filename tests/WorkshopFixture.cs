using System.Collections.Generic;
using System.IO;
using Steamworks;
using UnityEngine;

/// <summary>
/// A Workshop folder and local mods a test makes: the Workshop stand-in's items, the player's
/// mods under persistentDataPath/MyScenarios, and a fresh profile and preferences.
/// </summary>
public static class WorkshopFixture
{
	public const ulong Author = 76561190000000077;

	public static void Reset()
	{
		System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", TestScene.DataPath);
		foreach (string folder in new[] { SteamUGC.Root, Path.Combine(TestScene.DataPath, "MyScenarios") })
		{
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
		}
		foreach (string file in Directory.GetFiles(TestScene.DataPath))
		{
			File.Delete(file);
		}
		SteamFriends.personaNames[Author] = "Ann";
		ResourceSingleton<ProjectRomeSettings>.Instance.platformType = ProjectRomeSettings.PlatformType.STEAM;
		PlayerPrefs.SetInt("HasSeenModInfo", 0);
		PlayerPrefs.SetInt("WorkshopModSeenSubscribedMessage", 0);
		ProjectRomeUser.Load();
		ResourceSingleton<ModManager>.Instance.RefreshMods();
	}

	/// <summary>An item on the Workshop; a mod's content holds a mod.json, a map's a scenario.</summary>
	public static SteamUGC.Item Item(ulong id, string title, string tag, string metadata = "", uint created = 1000, string content = null)
	{
		var item = new SteamUGC.Item { Id = id, Title = title, Description = title + " text", Tags = new List<string> { tag }, Owner = Author, TimeCreated = created, TimeUpdated = created, Metadata = metadata };
		string folder = Path.Combine(TestScene.DataPath, "upload", id.ToString());
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, tag == "Mod" ? "mod.json" : "scenario.json"), content ?? "{\"title\":\"" + title + "\"}");
		SteamUGC.SaveItem(item, folder);
		return item;
	}

	/// <summary>Subscribes to the item and runs frames until it is installed.</summary>
	public static void Install(ulong id)
	{
		ResourceSingleton<WorkshopManager>.Instance.SubscribeItem(id);
		StandIn.Frames(5);
	}

	public static ModEntry LocalMod(string id, string title, int thumbnailBytes = 0)
	{
		string folder = Path.Combine(ModManager.LocalModsFolder, id);
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, ModEntry.META_FILE), "{\"title\":\"" + title + "\",\"description\":\"About " + title + "\",\"version\":\"1.0\"}");
		if (thumbnailBytes > 0)
		{
			byte[] png = new Texture2D(1, 1).EncodeToPNG();
			System.Array.Resize(ref png, thumbnailBytes);
			File.WriteAllBytes(Path.Combine(folder, ModEntry.THUMBNAIL_FILE), png);
		}
		ResourceSingleton<ModManager>.Instance.RefreshMods();
		return ResourceSingleton<ModManager>.Instance.GetMod("Local_" + id);
	}
}

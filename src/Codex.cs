using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// The game's data: each kind of building, flora, water content, deposit and item, the miners and
/// the market. It ships as Resources/Codex.json beside the program.
/// </summary>
public class Codex
{
	/// <summary>
	/// Buildings that mine deposits on the surface, and shaft mines that need none.
	/// </summary>
	public List<BuildingID> surfaceMinerBuildings = new List<BuildingID>();
	public List<BuildingID> shaftMinerBuildings = new List<BuildingID>();
	public CodexPlayerInfo playerInfo = new CodexPlayerInfo();
	public CodexMarketInfo marketInfo = new CodexMarketInfo();
	public List<BuildingInfo> buildings = new List<BuildingInfo>();
	public List<FloraInfo> floras = new List<FloraInfo>();
	public List<WaterContentInfo> waterContents = new List<WaterContentInfo>();
	public List<NaturalResourceInfo> naturalResources = new List<NaturalResourceInfo>();
	public List<ResourceInfo> resources = new List<ResourceInfo>();
	/// <summary>
	/// The trader reputation levels, lowest first.
	/// </summary>
	public List<TraderReputationLevelInfo> traderReputationLevels = new List<TraderReputationLevelInfo>();

	static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
	{
		Converters = { new StringEnumConverter() },
		Formatting = Formatting.Indented,
		ObjectCreationHandling = ObjectCreationHandling.Replace,
	};

	static string FilePath => Path.Combine(AppContext.BaseDirectory, "Resources", "Codex.json");

	/// <summary>
	/// Fills this codex from the data the game ships.
	/// </summary>
	public void Init()
	{
		JsonConvert.PopulateObject(File.ReadAllText(FilePath), this, jsonSettings);
	}

	/// <summary>
	/// Applies a mod's codex file, made from the exported base codex, over this codex: each part the
	/// file holds replaces this codex's.
	/// </summary>
	public void ApplyMod(ModEntry modEntry)
	{
		string file = Path.Combine(modEntry.folder, ModEntry.CODEX_FILE);
		if (File.Exists(file))
		{
			JsonConvert.PopulateObject(File.ReadAllText(file), this, jsonSettings);
		}
	}

	/// <summary>
	/// Writes the codex as it ships to DefaultCodex.json under persistentDataPath, for mod makers to
	/// start from.
	/// </summary>
	public void ExportDefaultToJson()
	{
		File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "DefaultCodex.json"), JsonConvert.SerializeObject(this, jsonSettings));
	}

	/// <summary>
	/// The info of the entity kind with the id; null when the codex has none.
	/// </summary>
	public T GetInfo<T>(EntityInfo.Type type, int typeId) where T : EntityInfo
	{
		switch (type)
		{
			case EntityInfo.Type.BUILDING: return buildings.Find(info => (int)info.typeId == typeId) as T;
			case EntityInfo.Type.FLORA: return floras.Find(info => (int)info.typeId == typeId) as T;
			case EntityInfo.Type.WATER_CONTENT: return waterContents.Find(info => (int)info.typeId == typeId) as T;
			case EntityInfo.Type.NATURAL_RESOURCE: return naturalResources.Find(info => (int)info.typeId == typeId) as T;
			case EntityInfo.Type.RESOURCE: return resources.Find(info => (int)info.typeId == typeId) as T;
		}
		return null;
	}

	public ItemID GetItemByNaturalResourceId(NaturalResourceID naturalResourceTypeId)
	{
		NaturalResourceInfo info = naturalResources.Find(resource => resource.typeId == naturalResourceTypeId);
		return info != null ? info.itemTypeId : ItemID._NONE;
	}

	public List<FloraInfo> GetFloras()
	{
		return floras;
	}

	public List<WaterContentInfo> GetWaterContents()
	{
		return waterContents;
	}

	public List<NaturalResourceInfo> GetNaturalResources()
	{
		return naturalResources;
	}

	public IEnumerable<NaturalResourceID> GetNaturalResourceTypeIds()
	{
		return naturalResources.Select(info => info.typeId);
	}

	/// <summary>
	/// The items, by name.
	/// </summary>
	public List<ResourceInfo> GetAlphabeticalResources()
	{
		return resources.OrderBy(info => info.GetName(), StringComparer.CurrentCulture).ToList();
	}

	/// <summary>
	/// The item types, by name.
	/// </summary>
	public IEnumerable<ItemID> GetAlphabeticalItemTypes()
	{
		return GetAlphabeticalResources().Select(info => info.typeId);
	}

	/// <summary>
	/// The codex holds together: every market item has a price that is not negative.
	/// </summary>
	public bool Validate()
	{
		foreach (MarketItemInfo info in marketInfo.itemInfoDict.Values)
		{
			if (info.basePrice < 0f)
			{
				return false;
			}
		}
		return true;
	}
}

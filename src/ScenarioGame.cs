using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

/// <summary>
/// A scenario as a file holds it: title, kind, scenario data and map. Files are JSON; each victory
/// condition is written with its type id and made back through SerialiseFactory.
/// </summary>
public class ScenarioGame
{
	public enum Type
	{
		Core_Singleplayer,
		Core_Multiplayer,
		User,
		Workshop,
		Random,
		Core_Multiplayer_Coop1,
		Core,
		Core_DLC1,
		Core_Multiplayer_DLC1,
		Frontier,
		Challenge,
		Sandbox,
	}

	public string title;
	public Type type;
	/// <summary>
	/// The version of the build that made the map.
	/// </summary>
	public int bundleVersion;
	/// <summary>
	/// Whether this build can play the map: it was made by this build or an older one.
	/// </summary>
	[JsonIgnore]
	public bool isValidBundle = true;
	public ScenarioData scenarioData = new ScenarioData();
	/// <summary>
	/// The faults the map editor's last verification found; null before it runs.
	/// </summary>
	[JsonIgnore]
	public List<ScenarioGameVerificationError> tempVerificationErrors;
	[JsonIgnore]
	public bool isVerifiedPlayable;
	public ScenarioTerrainData terrainData = new ScenarioTerrainData();

	internal static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
	{
		Converters = { new StringEnumConverter(), new InfoConverter<ScenarioVictoryConditionInfo, ScenarioVictoryID>(), new InfoConverter<ScenarioVictoryMeasurementInfo, ScenarioVictoryMeasurementId>() },
		Formatting = Formatting.Indented,
	};

	public string ToJson()
	{
		return JsonConvert.SerializeObject(this, jsonSettings);
	}

	public static ScenarioGame FromJson(string json)
	{
		return JsonConvert.DeserializeObject<ScenarioGame>(json, jsonSettings);
	}

	/// <summary>
	/// Reads a victory condition or measurement as the class its type id names.
	/// </summary>
	class InfoConverter<T, TId> : JsonConverter<T> where T : IExtSerialisable
	{
		public override bool CanWrite => false;

		public override T ReadJson(JsonReader reader, System.Type objectType, T existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			JObject json = JObject.Load(reader);
			var typeId = json["typeId"].ToObject<TId>(serializer);
			var info = SerialiseFactory.Create<T>(System.Convert.ToByte(typeId));
			serializer.Populate(json.CreateReader(), info);
			return info;
		}

		public override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
		{
		}
	}
}

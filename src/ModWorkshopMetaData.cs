using Newtonsoft.Json;

/// <summary>
/// The metadata a mod carries on the Workshop: its version and the game version it was made with.
/// </summary>
public class ModWorkshopMetaData
{
	public string version = "";
	public int gameBundleVersion;

	public void DecodeFromStr(string str)
	{
		JsonConvert.PopulateObject(str, this);
	}

	public string EncodeToStr()
	{
		return JsonConvert.SerializeObject(this);
	}
}

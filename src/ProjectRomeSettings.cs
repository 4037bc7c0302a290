/// <summary>
/// Settings of this build of the game.
/// </summary>
public class ProjectRomeSettings : BaseMonoBehaviour
{
	public static ProjectRomeSettings Instance => ResourceSingleton<ProjectRomeSettings>.Instance;

	public enum BuildType
	{
		Release,
	}

	public BuildType buildType = BuildType.Release;

	public enum PlatformType
	{
		STEAM,
		ITCHIO,
	}

	public PlatformType platformType = PlatformType.STEAM;

	/// <summary>
	/// The Workshop maps the map browser shows first.
	/// </summary>
	public ulong[] featuredWorkshopMapIds = { 3001, 3002, 3003 };

	/// <summary>
	/// The Steam app id of the first DLC.
	/// </summary>
	public uint dlc1AppId = 2;

	/// <summary>
	/// Where the game's servers answer: scores, frontiers, uploads and bug reports.
	/// </summary>
	public string serverBaseUrl = "http://127.0.0.1:8085/";

	public string wikiUrl = "https://studio.example/wiki";
	public string discordUrl = "https://studio.example/discord";

	/// <summary>
	/// The version of this build; data written by an older build is read according to its own.
	/// </summary>
	public int bundleVersion = 1700;

	/// <summary>
	/// The oldest build that can play multiplayer with this one: hosted rooms carry it.
	/// </summary>
	public int lastSupportedMultiplayerBundleVersion = 1700;
	public string lastSupportedMultiplayerVersion = "1.7.0";
}

/// <summary>
/// Settings of this build of the game.
/// </summary>
public class ProjectRomeSettings : BaseMonoBehaviour
{
	public enum BuildType
	{
		Release,
	}

	public BuildType buildType = BuildType.Release;

	/// <summary>
	/// The version of this build; data written by an older build is read according to its own.
	/// </summary>
	public int bundleVersion = 1700;
}

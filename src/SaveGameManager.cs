/// <summary>
/// Reads and writes saves. While a save is read, currentDeserialiseBundleVersion holds the version
/// of the build that wrote it, so that readers skip fields that build did not have.
/// </summary>
public class SaveGameManager : BaseMonoBehaviour
{
	public static int currentDeserialiseBundleVersion;
}

/// <summary>
/// Reads and writes saves. While a save is read, currentDeserialiseBundleVersion holds the version
/// of the build that wrote it, so that readers skip fields that build did not have.
/// </summary>
public class SaveGameManager : BaseMonoBehaviour
{
	public static int currentDeserialiseBundleVersion;

	/// <summary>
	/// The bytes of the save being read; the first lastTempGameBufferLength of them are the save.
	/// </summary>
	public byte[] tempGameBuffer = new byte[0];
	public byte[] tempSaveGameBuffer = new byte[0];
	public int lastTempGameBufferLength;
}

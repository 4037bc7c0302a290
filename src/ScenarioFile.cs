/// <summary>
/// A map on disk: its file, the folder it is in, and the Workshop item it came from (0 for none).
/// </summary>
public class ScenarioFile
{
	public string filename;
	public string rootDirectory;
	public ulong publishedFileId;
	public System.DateTime timestamp;
}

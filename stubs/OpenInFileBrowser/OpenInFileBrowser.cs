// Stand-in for the helper that opens a folder in the system's file browser (a device): it
// remembers the last folder it was asked to show.
public static class OpenInFileBrowser
{
	public static string lastOpenedPath { get; private set; }

	public static void Open(string path)
	{
		lastOpenedPath = path;
	}
}

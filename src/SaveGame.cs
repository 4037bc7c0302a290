using System.Collections.Generic;

/// <summary>
/// A saved game as read from disk: its name, the build and mods that wrote it, its scenario, and
/// the snapshots of earlier saves and loads kept for replays.
/// </summary>
public class SaveGame
{
	public string filename;
	public int bundleVersion;
	public List<ModInstance> activeModInstances = new List<ModInstance>();
	public ScenarioData scenarioData;
	public SaveGamePreviousData previousGameData = new SaveGamePreviousData();
}

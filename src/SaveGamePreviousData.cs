using System.Collections.Generic;

/// <summary>
/// The game's bytes at its last load and last save, each with the commands given since, so that
/// either can be replayed.
/// </summary>
public class SaveGamePreviousData
{
	public byte[] lastLoadGameData = new byte[0];
	public byte[] lastSaveGameData = new byte[0];
	public List<UserCommand> lastLoadReplayUserCommands = new List<UserCommand>();
	public List<UserCommand> lastSaveReplayUserCommands = new List<UserCommand>();
}

using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads and writes save files under Application.persistentDataPath/Saves. A file holds a header
/// (the build's version, the active mods, the scenario), the game's bytes, and the game as it was
/// at its last load and last save with the commands given since each, for replays. While a save is
/// read, currentDeserialiseBundleVersion holds the version of the build that wrote it, so that
/// readers skip fields that build did not have.
/// </summary>
public class SaveGameManager : BaseMonoBehaviour
{
	const int BUFFER_SIZE = 8 * 1024 * 1024;

	public static int currentDeserialiseBundleVersion;

	/// <summary>
	/// The bytes of the save being read; the first lastTempGameBufferLength of them are the game.
	/// </summary>
	public byte[] tempGameBuffer = new byte[BUFFER_SIZE];
	public byte[] tempSaveGameBuffer = new byte[BUFFER_SIZE];
	public int lastTempGameBufferLength;
	/// <summary>
	/// Where a multiplayer game's settings are serialised for the server and the room.
	/// </summary>
	public byte[] tempMultiplayerUploadBuffer = new byte[BUFFER_SIZE];

	//---------------------------------------------------------------------------------------------------
	public static string GetSaveGamePath(string filename)
	{
		string folder = Path.Combine(Application.persistentDataPath, "Saves");
		Directory.CreateDirectory(folder);
		return Path.Combine(folder, filename + ".save");
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Saves the running game under the name; the game then remembers these bytes as its last save.
	/// </summary>
	public void SaveGame(string filename)
	{
		Game game = Game.instance;
		int length = game.Serialise(tempSaveGameBuffer, 0);
		byte[] gameData = new byte[length];
		Buffer.BlockCopy(tempSaveGameBuffer, 0, gameData, 0, length);

		int offset = DataEncoder.Encode(ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion, tempGameBuffer, 0);
		offset = DataEncoder.Encode(game.activeModInstances.Count, tempGameBuffer, offset);
		foreach (ModInstance mod in game.activeModInstances)
		{
			offset = DataEncoder.Encode(mod.id, tempGameBuffer, offset);
		}
		offset = DataEncoder.Encode(game.scenarioData.scenarioId, tempGameBuffer, offset);
		offset = DataEncoder.Encode(game.scenarioData.difficulty, tempGameBuffer, offset);
		offset = DataEncoder.Encode(game.scenarioData.isMilitary, tempGameBuffer, offset);
		offset = EncodeBytes(gameData, tempGameBuffer, offset);
		offset = EncodeBytes(game.lastLoadGameData, tempGameBuffer, offset);
		offset = DataEncoder.EncodeExtList(game.sinceLastLoadProcessedUserCommands, tempGameBuffer, offset);
		offset = EncodeBytes(game.lastSaveGameData, tempGameBuffer, offset);
		offset = DataEncoder.EncodeExtList(game.sinceLastAutoSaveProcessedUserCommands, tempGameBuffer, offset);
		using (var file = File.Create(GetSaveGamePath(filename)))
		{
			file.Write(tempGameBuffer, 0, offset);
		}
		game.lastSaveGameData = gameData;
		game.sinceLastAutoSaveProcessedUserCommands.Clear();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Reads a save: its header and earlier snapshots into the SaveGame, and the game's bytes into
	/// both buffers, ready for Game.LoadSaveGameCo.
	/// </summary>
	public SaveGame LoadSaveGame(string filename)
	{
		byte[] bytes = File.ReadAllBytes(GetSaveGamePath(filename));
		var saveGame = new SaveGame { filename = filename, scenarioData = new ScenarioData() };
		int offset = DataEncoder.Decode(out saveGame.bundleVersion, bytes, 0);
		currentDeserialiseBundleVersion = saveGame.bundleVersion;
		int modCount;
		offset = DataEncoder.Decode(out modCount, bytes, offset);
		for (int i = 0; i < modCount; i++)
		{
			var mod = new ModInstance();
			offset = DataEncoder.Decode(out mod.id, bytes, offset);
			saveGame.activeModInstances.Add(mod);
		}
		offset = DataEncoder.Decode(out saveGame.scenarioData.scenarioId, bytes, offset);
		offset = DataEncoder.Decode(out saveGame.scenarioData.difficulty, bytes, offset);
		offset = DataEncoder.Decode(out saveGame.scenarioData.isMilitary, bytes, offset);
		byte[] gameData;
		offset = DecodeBytes(out gameData, bytes, offset);
		Buffer.BlockCopy(gameData, 0, tempGameBuffer, 0, gameData.Length);
		Buffer.BlockCopy(gameData, 0, tempSaveGameBuffer, 0, gameData.Length);
		lastTempGameBufferLength = gameData.Length;
		SaveGamePreviousData previous = saveGame.previousGameData;
		offset = DecodeBytes(out previous.lastLoadGameData, bytes, offset);
		offset = DataEncoder.DecodeExtList(out previous.lastLoadReplayUserCommands, bytes, offset);
		offset = DecodeBytes(out previous.lastSaveGameData, bytes, offset);
		DataEncoder.DecodeExtList(out previous.lastSaveReplayUserCommands, bytes, offset);
		return saveGame;
	}

	//---------------------------------------------------------------------------------------------------
	public FileInfo GetSaveGameFile(string filePath)
	{
		return new FileInfo(filePath);
	}

	//---------------------------------------------------------------------------------------------------
	static int EncodeBytes(byte[] data, byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(data.Length, buffer, offset);
		Buffer.BlockCopy(data, 0, buffer, offset, data.Length);
		return offset + data.Length;
	}

	//---------------------------------------------------------------------------------------------------
	static int DecodeBytes(out byte[] data, byte[] buffer, int offset)
	{
		int length;
		offset = DataEncoder.Decode(out length, buffer, offset);
		data = new byte[length];
		Buffer.BlockCopy(buffer, offset, data, 0, length);
		return offset + length;
	}
}

/*
 * A team is serialised as its player spec list alone, through DataEncoder's list helpers. Both
 * methods return the offset after the list, and Deserialise replaces playerSpecs with the decoded
 * list.
 */
using System.Collections.Generic;

/// <summary>
/// A team of a multiplayer game and its slots.
/// </summary>
public class MultiplayerTeamSpec : ISerialisable
{
	public List<MultiplayerPlayerSpec> playerSpecs = new List<MultiplayerPlayerSpec>();

	//---------------------------------------------------------------------------------------------------
	public int Serialise(byte[] buffer, int offset)
	{
		return DataEncoder.EncodeList(playerSpecs, buffer, offset);
	}

	//---------------------------------------------------------------------------------------------------
	public int Deserialise(byte[] buffer, int offset)
	{
		return DataEncoder.DecodeList(out playerSpecs, buffer, offset);
	}
}

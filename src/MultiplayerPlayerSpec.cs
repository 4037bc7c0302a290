/// <summary>
/// A slot of a multiplayer game: a person (known by the name last seen in it) or the computer, and
/// the room's actor playing it (-1 for none yet).
/// </summary>
public class MultiplayerPlayerSpec : ISerialisable
{
	public int actorNumber = -1;
	public bool isHost;
	public bool isAI;
	public string lastPlayerName;

	//---------------------------------------------------------------------------------------------------
	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(actorNumber, buffer, offset);
		offset = DataEncoder.Encode(isHost, buffer, offset);
		offset = DataEncoder.Encode(isAI, buffer, offset);
		return DataEncoder.Encode(lastPlayerName, buffer, offset);
	}

	//---------------------------------------------------------------------------------------------------
	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out actorNumber, buffer, offset);
		offset = DataEncoder.Decode(out isHost, buffer, offset);
		offset = DataEncoder.Decode(out isAI, buffer, offset);
		return DataEncoder.Decode(out lastPlayerName, buffer, offset);
	}
}

/// <summary>
/// An action of a player, recorded with the tick it happens at so that it can be sent, saved and
/// replayed. A subclass writes its own fields first, then the base writes the timestamp.
/// </summary>
public class UserCommand : IExtSerialisable
{
	public bool isReplay;
	public int timestamp;
	/// <summary>
	/// The game id of the player who gave the command; Player.NO_ONE for the game itself.
	/// </summary>
	public byte playerId = Player.NO_ONE;

	public virtual byte byteTypeId { get; set; }

	public virtual bool Process()
	{
		return false;
	}

	/// <summary>
	/// The layer the camera moves to when the command is shown; null for none.
	/// </summary>
	public virtual FloorTileLayer GetFocusLayer()
	{
		return null;
	}

	public override string ToString()
	{
		return "{0}({1}) - timestamp: {2}, playerId: {3}, isReplay: {4}".FormatString(GetType().Name, byteTypeId, timestamp, playerId, isReplay);
	}

	public virtual int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(timestamp, buffer, offset);
		return DataEncoder.Encode(playerId, buffer, offset);
	}

	public virtual int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out timestamp, buffer, offset);
		return DataEncoder.Decode(out playerId, buffer, offset);
	}
}

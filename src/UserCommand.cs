/// <summary>
/// An action of a player, recorded with the tick it happens at so that it can be sent, saved and
/// replayed. A subclass writes its own fields first, then the base writes the timestamp.
/// </summary>
public class UserCommand : IExtSerialisable
{
	public bool isReplay;
	public int timestamp;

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
		return "{0}({1}) - timestamp: {2}, isReplay: {3}".FormatString(GetType().Name, byteTypeId, timestamp, isReplay);
	}

	public virtual int Serialise(byte[] buffer, int offset)
	{
		return DataEncoder.Encode(timestamp, buffer, offset);
	}

	public virtual int Deserialise(byte[] buffer, int offset)
	{
		return DataEncoder.Decode(out timestamp, buffer, offset);
	}
}

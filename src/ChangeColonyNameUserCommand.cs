/// <summary>
/// The player names its colony.
/// </summary>
public class ChangeColonyNameUserCommand : UserCommand
{
	/// <summary>
	/// Set by the constructor or by Deserialise; null is allowed, and it round-trips as null
	/// through the -1 string length.
	/// </summary>
	string colonyName;

	/// <summary>
	/// Lets an empty command be created and then filled by Deserialise.
	/// </summary>
	public ChangeColonyNameUserCommand()
	{
	}

	public ChangeColonyNameUserCommand(string colonyName)
	{
		this.colonyName = colonyName;
	}

	public override byte byteTypeId
	{
		get
		{
			// Always 10; the setter discards any value assigned to it.
			return 10;
		}
		set
		{
		}
	}

	public override bool Process()
	{
		// When playerId matches no player, the command returns false and changes nothing.
		Player player = Game.instance.playerManager.GetPlayerByGameId(playerId);
		if (player == null)
		{
			return false;
		}
		player.colonyName = colonyName;
		return true;
	}

	public override string ToString()
	{
		return "{0} - colonyName: {1}".FormatString(base.ToString(), colonyName);
	}

	public override int Serialise(byte[] buffer, int offset)
	{
		// The name is written before the base fields, and Deserialise reads it back in the same
		// order.
		offset = DataEncoder.Encode(colonyName, buffer, offset);
		return base.Serialise(buffer, offset);
	}

	public override int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out colonyName, buffer, offset);
		return base.Deserialise(buffer, offset);
	}
}

/// <summary>
/// Recorded when a save is loaded by another build than the one that wrote it: the game moves to
/// this build's version, and a replay does the same at the same tick.
/// </summary>
public class LoadGameUserCommand : UserCommand
{
	int bundleVersion;
	int gameTick;

	public LoadGameUserCommand()
	{
	}

	public LoadGameUserCommand(int bundleVersion, Codex codex, int gameTick)
	{
		this.bundleVersion = bundleVersion;
		this.gameTick = gameTick;
	}

	public override byte byteTypeId
	{
		get
		{
			return 1;
		}
		set
		{
		}
	}

	public override bool Process()
	{
		Game.instance.currentBundleVersion = bundleVersion;
		return true;
	}

	public override string ToString()
	{
		return "{0} - bundleVersion: {1}, gameTick: {2}".FormatString(base.ToString(), bundleVersion, gameTick);
	}

	public override int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(bundleVersion, buffer, offset);
		offset = DataEncoder.Encode(gameTick, buffer, offset);
		return base.Serialise(buffer, offset);
	}

	public override int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out bundleVersion, buffer, offset);
		offset = DataEncoder.Decode(out gameTick, buffer, offset);
		return base.Deserialise(buffer, offset);
	}
}

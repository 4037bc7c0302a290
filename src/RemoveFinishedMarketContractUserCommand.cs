/// <summary>
/// The player clears a finished contract from the market's list.
/// </summary>
public class RemoveFinishedMarketContractUserCommand : UserCommand
{
	int contractUid;

	public RemoveFinishedMarketContractUserCommand()
	{
	}

	public RemoveFinishedMarketContractUserCommand(int contractUid)
	{
		this.contractUid = contractUid;
	}

	public override byte byteTypeId
	{
		get
		{
			return 12;
		}
		set
		{
		}
	}

	/// <summary>
	/// Only a finished contract can be removed.
	/// </summary>
	public override bool Process()
	{
		return Game.instance.marketData.RemoveFinishedContract(contractUid);
	}

	public override string ToString()
	{
		return "{0} - contractUid: {1}".FormatString(base.ToString(), contractUid);
	}

	public override int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(contractUid, buffer, offset);
		return base.Serialise(buffer, offset);
	}

	public override int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out contractUid, buffer, offset);
		return base.Deserialise(buffer, offset);
	}
}

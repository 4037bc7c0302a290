public class PlayerTraderData
{
	public TraderReputation traderReputation;
}

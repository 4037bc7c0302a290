public class MarketContract
{
	public int uid;
	public Status status;
	public int expirationTick;

	public enum Status
	{
		ACTIVE,
		EXPIRED,
		COMPLETE,
	}
}

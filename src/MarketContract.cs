public class MarketContract
{
	public enum Status
	{
		ACTIVE,
		EXPIRED,
		COMPLETE,
	}
}

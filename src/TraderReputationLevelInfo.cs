/// <summary>
/// A trader reputation level: the reputation points it takes, the market commission at it, and the
/// term describing its benefit.
/// </summary>
public class TraderReputationLevelInfo
{
	public TraderReputation reputation;
	public float targetAmount;
	public float commissionPercent;
	public string benefitDescrStr;
}

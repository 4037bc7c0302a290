/// <summary>
/// A rule of a vehicle's stop for one item type: whether the vehicle takes it there, as its type
/// says.
/// </summary>
public class TransportConnectionRule
{
	public TransportRuleType type;
	public ItemID itemTypeId;
	/// <summary>
	/// The stop that holds the rule.
	/// </summary>
	public VehicleStop vehicleStop;
}

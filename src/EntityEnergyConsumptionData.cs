/// <summary>
/// Scopes the SupplyState and ConsumptionRate enums under EntityEnergyConsumptionData.
/// </summary>
public class EntityEnergyConsumptionData
{
	public enum SupplyState
	{
	}

	public enum ConsumptionRate
	{
	}
}

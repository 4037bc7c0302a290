/// <summary>
/// Cash_Money_Balance is value 0, the only byte SerialiseFactory accepts for measurements.
/// </summary>
public enum ScenarioVictoryMeasurementId
{
	Cash_Money_Balance,
}

/// <summary>
/// Declares nothing: no fields, no methods, no nested types.
/// </summary>
public class ItemConsumptionStat
{
}

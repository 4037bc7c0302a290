/// <summary>
/// An enum with no named values; its default is zero.
/// </summary>
public enum ItemDemandUrgency
{
}

/// <summary>
/// Enum with no named values; its default is zero.
/// </summary>
public enum TrainHopperID
{
}

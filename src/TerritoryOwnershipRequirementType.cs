/// <summary>
/// An empty enum with no named values; the default is zero.
/// </summary>
public enum TerritoryOwnershipRequirementType
{
}

/// <summary>
/// A row of a building's lifetime statistics for one item arrival.
/// </summary>
public class EntityBuildingLifetimeStatsArrivalRecordRowUI : AssetPoolItem
{
}

public class BuildingProximityBoostData
{
}

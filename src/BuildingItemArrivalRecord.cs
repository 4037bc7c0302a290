public class BuildingItemArrivalRecord
{
}

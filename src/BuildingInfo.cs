public class BuildingInfo
{
}

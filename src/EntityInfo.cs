public class EntityInfo
{
	public enum Type
	{
		FLORA,
		WATER_CONTENT,
		UNIT,
		RESOURCE,
		NATURAL_RESOURCE,
		ROAD_BRIDGE_SEGMENT,
		STRUCTURE,
		TRACK,
		BUILDING,
	}
}

/// <summary>
/// What a kind of entity is, as the codex holds it; the entity's kind and id name it.
/// </summary>
public abstract class EntityInfo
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
		UTILITY,
	}

	public abstract string GetName();
}

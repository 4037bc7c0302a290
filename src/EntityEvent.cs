/// <summary>
/// Something that happens to an entity, for whoever draws it.
/// </summary>
public class EntityEvent
{
	public enum Type
	{
		PositionUpdated,
	}
}

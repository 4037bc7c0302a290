/// <summary>
/// Anything placed in the world: buildings, units, floras, water contents. Each has a uid that is
/// unique in its game.
/// </summary>
public abstract class Entity
{
	public int uid;
	public bool isDestroyed;
	public EntityOccupierData occupierData = new EntityOccupierData();

	public abstract EntityInfo.Type type { get; }
}

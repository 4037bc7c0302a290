using System;

/// <summary>
/// Anything placed in the world: buildings, units, floras, water contents. Each has a uid that is
/// unique in its game.
/// </summary>
public abstract class Entity
{
	public int uid;
	public bool isDestroyed;
	public EntityOccupierData occupierData = new EntityOccupierData();

	/// <summary>
	/// What draws the entity, once the world has one for it.
	/// </summary>
	public EntityRender render;

	public event Action<Entity> onDestroyed;

	public abstract EntityInfo.Type type { get; }

	/// <summary>
	/// The id of the entity's kind, as the codex keys it.
	/// </summary>
	protected virtual int typeIdValue
	{
		get { return 0; }
	}

	public T GetInfo<T>() where T : EntityInfo
	{
		return Game.instance.codex.GetInfo<T>(type, typeIdValue);
	}

	public virtual string GetName()
	{
		EntityInfo info = GetInfo<EntityInfo>();
		return info != null ? info.GetName() : type.ToString();
	}

	/// <summary>
	/// What the entity is doing, for the tooltip; empty when there is nothing to say.
	/// </summary>
	public virtual string GetStatus()
	{
		return "";
	}

	public bool TryGetRender(out EntityRender render)
	{
		render = this.render;
		return render != null;
	}

	/// <summary>
	/// The entity leaves the world; whoever shows it is told.
	/// </summary>
	public void Destroy()
	{
		isDestroyed = true;
		onDestroyed?.Invoke(this);
	}
}

using System.Collections.Generic;

/// <summary>
/// A marker placed on the map, such as a player's start position.
/// </summary>
public class Utility : Entity
{
	public UtilityID typeId;
	/// <summary>
	/// What happened to the utility since it was last drawn.
	/// </summary>
	public List<EntityEvent.Type> events = new List<EntityEvent.Type>();

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.UTILITY; }
	}

	/// <summary>
	/// A utility has no codex info: it is named by its kind.
	/// </summary>
	public override string GetName()
	{
		return typeId.ToName();
	}

	public void AddEvent(EntityEvent.Type eventType)
	{
		events.Add(eventType);
	}
}

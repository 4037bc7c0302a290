using System;

/// <summary>
/// A message to a player about something that happened, pointing at the entity it concerns. It
/// goes away at its expiration tick, or when dismissed.
/// </summary>
public class Notification2
{
	public enum Type
	{
		NATURAL_RESOURCE_GROUP_AVAILABLE,
		MOUNTAIN_NATURAL_RESOURCE_MINE_AVAILABLE,
		RECOVERED_CRASHED_COLONY_SHIP,
	}

	public int id;
	public byte playerId;
	public Type type;
	public Entity targetEntity;
	public int targetId;
	public int expirationTick;

	public event Action onChanged;
}

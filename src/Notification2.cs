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

	public UnityEngine.Sprite GetIcon()
	{
		return IconManager.instance.GetSpriteIcon(type);
	}

	public string GetTitle()
	{
		return Lexicon.GetLocalizedText("Notification_" + type + "_Title");
	}

	public string GetMessage()
	{
		return Lexicon.GetLocalizedText("Notification_" + type + "_Message");
	}

	/// <summary>
	/// Centres the camera on what the notification is about: its entity, or the first deposit of
	/// its group.
	/// </summary>
	public void GoToTarget()
	{
		Entity target = targetEntity;
		NaturalResourceGroup group;
		if (target == null && type == Type.NATURAL_RESOURCE_GROUP_AVAILABLE && Game.instance.naturalResourceGroupDict.TryGetValue(targetId, out group) && group.naturalResources.Count > 0)
		{
			target = group.naturalResources[0];
		}
		if (target != null)
		{
			CameraManager.instance.CentreOnFloorPosition(target.occupierData.mainBaseLayer.coord);
		}
	}
}

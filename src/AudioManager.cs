/*
 * On Awake, names a sound group for every Notification2.Type as "Notification_" followed by the
 * value's name, for example Notification_X for a value X. The manager is reached through a
 * resource singleton.
 */
using System.Collections.Generic;

/// <summary>
/// The sound group played for each kind of notification.
/// </summary>
public class AudioManager : BaseMonoBehaviour
{
	public static AudioManager instance => ResourceSingleton<AudioManager>.Instance;

	public Dictionary<Notification2.Type, string> notificationSFXDict = new Dictionary<Notification2.Type, string>();

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		foreach (Notification2.Type type in EnumUtil.GetValues<Notification2.Type>())
		{
			notificationSFXDict[type] = "Notification_" + type;
		}
	}
}

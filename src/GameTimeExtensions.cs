/// <summary>
/// Game time: the game runs TICKS_PER_SECOND ticks a second.
/// </summary>
public static class GameTimeExtensions
{
	public const int TICKS_PER_SECOND = 10;

	/// <summary>
	/// The time in its largest whole unit, rounded: "2 hours", "5 minutes", "1 second".
	/// </summary>
	public static string FormatGameTimeRoundedWordy(this int ticks)
	{
		float seconds = ticks / (float)TICKS_PER_SECOND;
		if (seconds >= 3600f)
		{
			return Wordy(UnityEngine.Mathf.RoundToInt(seconds / 3600f), "hour");
		}
		if (seconds >= 60f)
		{
			return Wordy(UnityEngine.Mathf.RoundToInt(seconds / 60f), "minute");
		}
		return Wordy(UnityEngine.Mathf.RoundToInt(seconds), "second");
	}

	static string Wordy(int amount, string unit)
	{
		return amount + " " + unit + (amount == 1 ? "" : "s");
	}
}

/// <summary>
/// Game time: the game runs TICKS_PER_SECOND ticks a second.
/// </summary>
public static class GameTimeExtensions
{
	public const int TICKS_PER_SECOND = 60;
	/// <summary>
	/// A game day lasts a minute of game time.
	/// </summary>
	public const int SECONDS_PER_DAY = 60;

	public static float ToGameDays(this int ticks)
	{
		return ticks / (float)(TICKS_PER_SECOND * SECONDS_PER_DAY);
	}

	/// <summary>
	/// A time per item in game seconds as the items a game day.
	/// </summary>
	public static float ToGameDayRateFromSeconds(this float secondsPerItem)
	{
		return SECONDS_PER_DAY / secondsPerItem;
	}

	/// <summary>
	/// The time in hours, minutes and seconds: "1h 05m 09s".
	/// </summary>
	public static string FormatGameTime(this int ticks)
	{
		var time = System.TimeSpan.FromSeconds(ticks / TICKS_PER_SECOND);
		return (int)time.TotalHours + "h " + time.ToString(@"mm\m\ ss\s");
	}

	/// <summary>
	/// The time as hours, minutes and seconds: "1:05:09".
	/// </summary>
	public static string FormatGameTimeShort(this int ticks)
	{
		var time = System.TimeSpan.FromSeconds(ticks / TICKS_PER_SECOND);
		return (int)time.TotalHours + time.ToString(@"\:mm\:ss");
	}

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

	/// <summary>
	/// The time in words, each unit that is not zero, then the suffix: "1 hour 5 minutes 9 seconds".
	/// </summary>
	public static string FormatGameTimeWordy(this int ticks, string suffix = "")
	{
		var time = System.TimeSpan.FromSeconds(ticks / TICKS_PER_SECOND);
		var words = new System.Collections.Generic.List<string>();
		if (time.TotalHours >= 1) words.Add(Wordy((int)time.TotalHours, "hour"));
		if (time.Minutes > 0) words.Add(Wordy(time.Minutes, "minute"));
		if (time.Seconds > 0 || words.Count == 0) words.Add(Wordy(time.Seconds, "second"));
		return string.Join(" ", words) + suffix;
	}

	static string Wordy(int amount, string unit)
	{
		return amount + " " + unit + (amount == 1 ? "" : "s");
	}
}

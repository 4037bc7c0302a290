using System;
using System.Globalization;

/// <summary>
/// A frontier is named by the month it runs, as "frontier_yyyyMM".
/// </summary>
public static class FrontierExtensions
{
	static DateTime ToFrontierStartDateTime(this string frontierId)
	{
		return DateTime.ParseExact(frontierId.Substring(frontierId.LastIndexOf('_') + 1), "yyyyMM", CultureInfo.InvariantCulture);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Whether today falls in the frontier's month.
	/// </summary>
	public static bool IsActiveFrontier(this string frontierId)
	{
		DateTime start = frontierId.ToFrontierStartDateTime();
		return DateTime.UtcNow >= start && DateTime.UtcNow < start.AddMonths(1);
	}

	//---------------------------------------------------------------------------------------------------
	public static string ToFrontierTitle(this string frontierId)
	{
		return frontierId.ToFrontierStartDateTime().ToString("MMMM yyyy", CultureInfo.InvariantCulture);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The high-score board of the frontier.
	/// </summary>
	public static string ToFrontierRankingsId(this string frontierId)
	{
		return "rankings_" + frontierId;
	}
}

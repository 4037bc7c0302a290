using System;
using System.Globalization;

/// <summary>
/// A frontier is named by the month it runs, as "frontier_yyyyMM".
/// </summary>
public static class FrontierExtensions
{
	public static DateTime ToFrontierStartDateTime(this string frontierId)
	{
		return DateTime.ParseExact(frontierId.Substring(frontierId.LastIndexOf('_') + 1), "yyyyMM", CultureInfo.InvariantCulture);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The start of the month after the frontier's.
	/// </summary>
	public static DateTime ToFrontierEndDateTime(this string frontierId)
	{
		return frontierId.ToFrontierStartDateTime().AddMonths(1);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Whether today falls in the frontier's month.
	/// </summary>
	public static bool IsActiveFrontier(this string frontierId)
	{
		return DateTime.UtcNow >= frontierId.ToFrontierStartDateTime() && DateTime.UtcNow < frontierId.ToFrontierEndDateTime();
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

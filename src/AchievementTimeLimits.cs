using System.Collections.Generic;

/// <summary>
/// The tick by which a timed achievement must be won.
/// </summary>
public static class AchievementTimeLimits
{
	public static readonly Dictionary<AchievementID, int> timeLimitDict = new Dictionary<AchievementID, int>
	{
		{ AchievementID.CHALLENGE_0_LEGENDARY, 18000 },
		{ AchievementID.CHALLENGE_0_CHAMPION, 36000 },
		{ AchievementID.CHALLENGE_0_EXPERT, 72000 },
	};
}

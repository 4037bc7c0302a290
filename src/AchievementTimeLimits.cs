using System.Collections.Generic;

/// <summary>
/// The tick by which a timed achievement must be won.
/// </summary>
public static class AchievementTimeLimits
{
	public static readonly Dictionary<AchievementID, int> timeLimitDict = new Dictionary<AchievementID, int>
	{
		{ AchievementID.CHALLENGE_0_LEGENDARY, 108000 },
		{ AchievementID.CHALLENGE_0_CHAMPION, 216000 },
		{ AchievementID.CHALLENGE_0_EXPERT, 432000 },
	};
}

using System.Collections.Generic;

/// <summary>
/// The challenges: which scenario each is played on, and the achievements of its tiers, legendary
/// first.
/// </summary>
public static class ChallengeData
{
	public static readonly Dictionary<ScenarioID, int> scenarioChallengeDict = new Dictionary<ScenarioID, int>
	{
		{ ScenarioID.SCENARIO_K, 0 },
	};

	public static readonly Dictionary<int, List<AchievementID>> challengeAchievementDict = new Dictionary<int, List<AchievementID>>
	{
		{ 0, new List<AchievementID> { AchievementID.CHALLENGE_0_LEGENDARY, AchievementID.CHALLENGE_0_CHAMPION, AchievementID.CHALLENGE_0_EXPERT } },
	};
}

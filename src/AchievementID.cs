public enum AchievementID
{
	PLAY_A_WORKSHOP_MAP,
}

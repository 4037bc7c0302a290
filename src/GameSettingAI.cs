/// <summary>
/// AI setting: OFF, or one of CASUAL, NORMAL and HARD.
/// </summary>
public enum GameSettingAI
{
	OFF,
	CASUAL,
	NORMAL,
	HARD,
}

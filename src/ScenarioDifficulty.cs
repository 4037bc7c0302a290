/// <summary>
/// CASUAL is value 0 and the default, followed by NORMAL and HARD.
/// </summary>
public enum ScenarioDifficulty
{
	CASUAL,
	NORMAL,
	HARD,
}

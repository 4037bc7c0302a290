public enum ScenarioDifficulty
{
	NORMAL,
}

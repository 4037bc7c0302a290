/// <summary>
/// The scenario difficulty an AI setting plays at; without AI the scenario plays at normal.
/// </summary>
public static class GameSettingAIExtensions
{
	public static ScenarioDifficulty ToDifficulty(this GameSettingAI aiSetting)
	{
		switch (aiSetting)
		{
			case GameSettingAI.CASUAL: return ScenarioDifficulty.CASUAL;
			case GameSettingAI.HARD: return ScenarioDifficulty.HARD;
			default: return ScenarioDifficulty.NORMAL;
		}
	}
}

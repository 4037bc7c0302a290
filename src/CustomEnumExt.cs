/// <summary>
/// What kind of game a scenario id belongs to.
/// </summary>
public static class CustomEnumExt
{
	/// <summary>
	/// A core scenario's kind, a single-player one being the campaign (Core); User for any other.
	/// </summary>
	public static ScenarioGame.Type GetScenarioGameType(this ScenarioID scenarioId)
	{
		ScenarioGame scenarioGame = ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(scenarioId);
		if (scenarioGame == null)
		{
			return ScenarioGame.Type.User;
		}
		return scenarioGame.type == ScenarioGame.Type.Core_Singleplayer ? ScenarioGame.Type.Core : scenarioGame.type;
	}
}

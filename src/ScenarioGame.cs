public class ScenarioGame
{
	public enum Type
	{
		Core_Singleplayer,
		Core_Multiplayer,
		User,
		Workshop,
		Random,
		Core_Multiplayer_Coop1,
		Core,
		Core_DLC1,
		Core_Multiplayer_DLC1,
		Frontier,
		Challenge,
		Sandbox,
	}
}

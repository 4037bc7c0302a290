/// <summary>
/// The rules a sandbox game is played by, chosen before it starts or changed during it.
/// </summary>
public class SandboxGameSettings
{
	public GameSettingAI aiSetting;
	public GameSettingFogOfWar fogOfWarSetting;
	public GameSettingTerritory territorySetting;
	public GameSettingMarket marketSetting;
	public GameSettingFreeConstruction freeConstructionSetting;
	public GameSettingFreeLandRoutes freeLandRoutesSetting;
	public GameSettingFreeResourceCreation freeResourceCreation;
	public GameSettingUnlimitedSpacePorts unlimitedSpacePortsSetting;
	public GameSettingUnlimitedMonuments unlimitedMonumentsSetting;
	public GameSettingUnrestrictedElevatedRail unrestrictedElevatedRail;
	public GameSettingTechResearch techResearchSetting;
	public ScenarioGame.Type scenarioGameType;
	public ScenarioID scenarioId;
	[Newtonsoft.Json.JsonIgnore]
	public ScenarioGame loadedScenario;

	/// <summary>
	/// Sets the game's flags from these rules, and the local player's research. A test of a map from
	/// the editor plays by them but is a test, not a sandbox game.
	/// </summary>
	public void Apply(Game game)
	{
		game.isSandbox = !game.isScenarioTest;
		game.sandboxGameSettings = this;
		game.isFogOfWar = fogOfWarSetting == GameSettingFogOfWar.ON;
		game.environmentVariables.SetFogOfWar(game.isFogOfWar);
		game.isTerritoryEnabled = territorySetting == GameSettingTerritory.DEFAULT;
		game.isMarketEnabled = marketSetting == GameSettingMarket.ON;
		game.isFreeConstruction = freeConstructionSetting == GameSettingFreeConstruction.ON;
		game.isFreeLandRoutes = freeLandRoutesSetting == GameSettingFreeLandRoutes.ON;
		game.isFreeResourceCreation = freeResourceCreation == GameSettingFreeResourceCreation.ON;
		game.isSpacePortsUnlimited = unlimitedSpacePortsSetting == GameSettingUnlimitedSpacePorts.ON;
		game.isMonumentUnlimited = unlimitedMonumentsSetting == GameSettingUnlimitedMonuments.ON;
		game.isElevatedRailUnrestricted = unrestrictedElevatedRail == GameSettingUnrestrictedElevatedRail.ON;
		if (techResearchSetting == GameSettingTechResearch.ALL)
		{
			Player.me.ResearchAllTechs();
		}
	}
}

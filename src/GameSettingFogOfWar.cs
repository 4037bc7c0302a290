/// <summary>
/// ON is listed first, so it is value 0 and the default.
/// </summary>
public enum GameSettingFogOfWar
{
	ON,
	OFF,
}

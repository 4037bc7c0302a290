/// <summary>
/// DEFAULT is value 0, so an unset field reads as DEFAULT.
/// </summary>
public enum GameSettingTerritory
{
	DEFAULT,
	OFF,
}

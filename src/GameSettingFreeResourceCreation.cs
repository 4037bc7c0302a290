/// <summary>
/// Two-way switch whose default, value 0, is ON rather than OFF.
/// </summary>
public enum GameSettingFreeResourceCreation
{
	ON,
	OFF,
}

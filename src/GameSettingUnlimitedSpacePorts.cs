/// <summary>
/// ON is value 0 and the default; OFF is value 1.
/// </summary>
public enum GameSettingUnlimitedSpacePorts
{
	ON,
	OFF,
}

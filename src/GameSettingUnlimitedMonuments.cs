/// <summary>
/// ON comes first, so it is value 0 and the default.
/// </summary>
public enum GameSettingUnlimitedMonuments
{
	ON,
	OFF,
}

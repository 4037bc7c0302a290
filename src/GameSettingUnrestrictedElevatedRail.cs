/// <summary>
/// Two-way switch; ON is value 0, so the default is ON.
/// </summary>
public enum GameSettingUnrestrictedElevatedRail
{
	ON,
	OFF,
}

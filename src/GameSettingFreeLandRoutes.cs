/// <summary>
/// ON is value 0 and the enum's default; OFF is 1.
/// </summary>
public enum GameSettingFreeLandRoutes
{
	ON,
	OFF,
}

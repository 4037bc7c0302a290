/// <summary>
/// ON is value 0 and so the default; OFF is value 1.
/// </summary>
public enum GameSettingFreeConstruction
{
	ON,
	OFF,
}

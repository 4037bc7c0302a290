/// <summary>
/// ALL is value 0, so an unset field reads as ALL.
/// </summary>
public enum GameSettingTechResearch
{
	ALL,
	NONE,
}

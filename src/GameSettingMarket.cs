/// <summary>
/// Market switch: ON is value 0 and therefore the default.
/// </summary>
public enum GameSettingMarket
{
	ON,
	OFF,
}

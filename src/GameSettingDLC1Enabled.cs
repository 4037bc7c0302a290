/// <summary>
/// Declares no named values; its default is zero.
/// </summary>
public enum GameSettingDLC1Enabled
{
}

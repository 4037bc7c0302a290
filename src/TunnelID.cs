/// <summary>
/// No named values are declared; its default is zero.
/// </summary>
public enum TunnelID
{
}

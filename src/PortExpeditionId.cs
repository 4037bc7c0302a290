/// <summary>
/// An enum declaring no named values; its default is zero.
/// </summary>
public enum PortExpeditionId
{
}

/// <summary>
/// An enum without named values; its default is zero.
/// </summary>
public enum TransportRuleDirection
{
}

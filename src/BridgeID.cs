/// <summary>
/// Declares the BridgeID enum; no values are listed in it.
/// </summary>
public enum BridgeID
{
}

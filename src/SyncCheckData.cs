/// <summary>
/// An empty class with nothing declared inside.
/// </summary>
public class SyncCheckData
{
}

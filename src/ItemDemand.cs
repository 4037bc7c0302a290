/// <summary>
/// Empty class with no members of its own.
/// </summary>
public class ItemDemand
{
}

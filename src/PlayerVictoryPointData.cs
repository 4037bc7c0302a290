/// <summary>
/// An empty class; no members are declared in it.
/// </summary>
public class PlayerVictoryPointData
{
}

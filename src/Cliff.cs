/// <summary>
/// Declares the Cliff class, which has no members of its own.
/// </summary>
public class Cliff
{
}

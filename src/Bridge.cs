/// <summary>
/// Declares the Bridge class, which has no members of its own.
/// </summary>
public class Bridge
{
}

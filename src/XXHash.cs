/// <summary>
/// Declares the XXHash class with no fields, methods or other members.
/// </summary>
public class XXHash
{
}

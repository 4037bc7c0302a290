/// <summary>
/// Declares the Animal class, which has no members of its own.
/// </summary>
public class Animal
{
}

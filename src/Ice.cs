/// <summary>
/// Declares no fields or methods; it is an empty class.
/// </summary>
public class Ice
{
}

/// <summary>
/// Declares the zzzTutorialManager class with no fields, methods or other members.
/// </summary>
public class zzzTutorialManager
{
}

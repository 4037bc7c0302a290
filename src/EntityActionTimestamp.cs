/// <summary>
/// Declares the EntityActionTimestamp class, which has no members of its own.
/// </summary>
public class EntityActionTimestamp
{
}

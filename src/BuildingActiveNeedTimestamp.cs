/// <summary>
/// Declares the BuildingActiveNeedTimestamp class, which has no members of its own.
/// </summary>
public class BuildingActiveNeedTimestamp
{
}

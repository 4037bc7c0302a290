/// <summary>
/// How much a building of a type boosts what is near it.
/// </summary>
public class BuildingProximityBoostDataInfo
{
	public float boost;
}

/// <summary>
/// A building id's info in the running game's codex.
/// </summary>
public static class BuildingIDExtensions
{
	public static BuildingInfo ToInfo(this BuildingID buildingId)
	{
		return Game.instance.codex.buildings.Find(info => info.typeId == buildingId);
	}
}

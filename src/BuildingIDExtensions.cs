/// <summary>
/// A kind of building's info in the game's codex.
/// </summary>
public static class BuildingIDExtensions
{
	public static BuildingInfo ToInfo(this BuildingID buildingTypeId)
	{
		return Game.instance.codex.GetInfo<BuildingInfo>(EntityInfo.Type.BUILDING, (int)buildingTypeId);
	}
}

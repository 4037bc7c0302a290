public partial class Game
{
	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A utility fits where every layer of its footprint, turned to the rotation, is free land.
	/// </summary>
	public bool IsValidUtilityPosition(UtilityID utilityId, FloorTileLayer floorTileLayer, FloorIntVector2 rotation)
	{
		foreach (BuildingBaseOffset offset in utilityId.ToInfo().baseOffsets)
		{
			FloorIntVector2 offsetPos = offset.coord;
			offsetPos.Rotate(rotation);
			FloorTileLayer layer = floorData.GetLandLayer(floorTileLayer.coord + offsetPos);
			if (layer == null || !layer.IsUnoccupied())
			{
				return false;
			}
		}
		return true;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A side (0 to 3 = S, W, E, N) can be sculpted on the player's own layer where sculpting is
	/// allowed.
	/// </summary>
	public bool IsValidSideSculpt(Player player, FloorTileLayer floorTileLayer, int sideIndex)
	{
		return floorTileLayer.parentTile.owner == player && floorTileLayer.CanSculpt() && sideIndex >= 0 && sideIndex < 4;
	}
}

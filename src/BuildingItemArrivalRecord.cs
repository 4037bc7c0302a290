using System.Collections.Generic;

public class BuildingItemArrivalRecord
{
	public ItemID itemTypeId;
	public int sourceBuildingUId;
	public int destinationBuildingUId;
	public int arrivalTick;
	/// <summary>
	/// How long the journey took against how long it should have: 1 is on time, more is late.
	/// </summary>
	public float journeyTimeFactor;
	public List<FloorTileLayerRef> journeyLayerRefs = new List<FloorTileLayerRef>();
}

public class FloorTileLayer
{
	public FloorTile parentTile;
	public FloorIntVector2 coord;
	public int layerIndex;

	public FloorTileLayerRef GetRef()
	{
		return new FloorTileLayerRef(coord, layerIndex);
	}

	public enum DetailType
	{
	}

	public enum NeighbourStatus
	{
	}

	public enum OccupierType
	{
	}

	public enum RoadPathNeighbourStatus
	{
	}

	public enum Type
	{
		LAND,
		WATER,
	}
}

/// <summary>
/// Names a floor tile layer by its tile's coord and its index in the tile, for saving and sending;
/// it is resolved back to the layer once the floor exists.
/// </summary>
public class FloorTileLayerRef : ISerialisable
{
	public FloorIntVector2 coord;
	public int layerIndex;

	public FloorTileLayerRef()
	{
	}

	public FloorTileLayerRef(FloorIntVector2 coord, int layerIndex)
	{
		this.coord = coord;
		this.layerIndex = layerIndex;
	}

	public int Serialise(byte[] buffer, int offset)
	{
		offset = coord.Serialise(buffer, offset);
		return DataEncoder.Encode(layerIndex, buffer, offset);
	}

	public int Deserialise(byte[] buffer, int offset)
	{
		offset = coord.Deserialise(buffer, offset);
		return DataEncoder.Decode(out layerIndex, buffer, offset);
	}
}

/// <summary>
/// A sculpted layer goes back to the heights the map gave it.
/// </summary>
public class DoSculptResetUserCommand : UserCommand
{
	FloorTileLayerRef layerRef = new FloorTileLayerRef();

	public DoSculptResetUserCommand()
	{
	}

	public DoSculptResetUserCommand(FloorTileLayer layer)
	{
		layerRef = layer.GetRef();
	}

	public override byte byteTypeId
	{
		get
		{
			return 15;
		}
		set
		{
		}
	}

	public override bool Process()
	{
		FloorTileLayer layer = Game.instance.floorData.GetFloorTileLayer(layerRef);
		if (layer == null)
		{
			return false;
		}
		int[] mapHeights = new int[4];
		System.Array.Copy(layer.heights, 4, mapHeights, 0, 4);
		layer.SetUpperHeights(mapHeights);
		return true;
	}

	public override int Serialise(byte[] buffer, int offset)
	{
		offset = layerRef.Serialise(buffer, offset);
		return base.Serialise(buffer, offset);
	}

	public override int Deserialise(byte[] buffer, int offset)
	{
		offset = layerRef.Deserialise(buffer, offset);
		return base.Deserialise(buffer, offset);
	}
}

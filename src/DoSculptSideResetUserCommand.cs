/// <summary>
/// One side (0 to 3 = S, W, E, N) of a sculpted layer goes back to the heights the map gave it.
/// </summary>
public class DoSculptSideResetUserCommand : UserCommand
{
	FloorTileLayerRef layerRef = new FloorTileLayerRef();
	int sideIndex;

	public DoSculptSideResetUserCommand()
	{
	}

	public DoSculptSideResetUserCommand(FloorTileLayer layer, int sideIndex)
	{
		layerRef = layer.GetRef();
		this.sideIndex = sideIndex;
	}

	public override byte byteTypeId
	{
		get
		{
			return 16;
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
		layer.ResetSide(sideIndex);
		return true;
	}

	public override int Serialise(byte[] buffer, int offset)
	{
		offset = layerRef.Serialise(buffer, offset);
		offset = DataEncoder.Encode(sideIndex, buffer, offset);
		return base.Serialise(buffer, offset);
	}

	public override int Deserialise(byte[] buffer, int offset)
	{
		offset = layerRef.Deserialise(buffer, offset);
		offset = DataEncoder.Decode(out sideIndex, buffer, offset);
		return base.Deserialise(buffer, offset);
	}
}

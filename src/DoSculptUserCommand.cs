using System.Collections.Generic;

/// <summary>
/// A sculpt: each layer's corners take the heights given.
/// </summary>
public class DoSculptUserCommand : UserCommand
{
	List<FloorTileLayerHeightRef> refData = new List<FloorTileLayerHeightRef>();

	public DoSculptUserCommand()
	{
	}

	public DoSculptUserCommand(List<FloorTileLayerHeightRef> refData)
	{
		this.refData = refData;
	}

	public override byte byteTypeId
	{
		get
		{
			return 14;
		}
		set
		{
		}
	}

	public override bool Process()
	{
		foreach (FloorTileLayerHeightRef heightRef in refData)
		{
			Game.instance.floorData.GetFloorTileLayer(heightRef.layerRef)?.SetUpperHeights(heightRef.cornerHeights);
		}
		return true;
	}

	public override int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(refData.Count, buffer, offset);
		foreach (FloorTileLayerHeightRef heightRef in refData)
		{
			offset = heightRef.layerRef.Serialise(buffer, offset);
			foreach (int height in heightRef.cornerHeights)
			{
				offset = DataEncoder.Encode(height, buffer, offset);
			}
		}
		return base.Serialise(buffer, offset);
	}

	public override int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out int count, buffer, offset);
		refData = new List<FloorTileLayerHeightRef>();
		for (int i = 0; i < count; i++)
		{
			var heightRef = new FloorTileLayerHeightRef { layerRef = new FloorTileLayerRef(), cornerHeights = new int[4] };
			offset = heightRef.layerRef.Deserialise(buffer, offset);
			for (int j = 0; j < 4; j++)
			{
				offset = DataEncoder.Decode(out heightRef.cornerHeights[j], buffer, offset);
			}
			refData.Add(heightRef);
		}
		return base.Deserialise(buffer, offset);
	}
}

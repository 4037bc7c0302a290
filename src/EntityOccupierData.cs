using System.Collections.Generic;

/// <summary>
/// The floor an entity stands on: its main layer, and every layer under it.
/// </summary>
public class EntityOccupierData
{
	public FloorTileLayer mainBaseLayer;
	public List<FloorTileLayer> additionalBaseLayers = new List<FloorTileLayer>();
	public FloorIntVector2 rotation = FloorIntVector2.DEFAULT_ROTATION;

	/// <summary>
	/// The entity moves its main layer to another one.
	/// </summary>
	public void ChangeLayers(FloorTileLayer floorTileLayer)
	{
		Entity entity = mainBaseLayer.occupier;
		mainBaseLayer.occupier = null;
		mainBaseLayer = floorTileLayer;
		floorTileLayer.occupier = entity;
	}
}

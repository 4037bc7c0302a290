using System.Collections.Generic;

/// <summary>
/// The floor an entity stands on: its main layer, and every layer under it.
/// </summary>
public class EntityOccupierData
{
	public FloorTileLayer mainBaseLayer;
	public List<FloorTileLayer> additionalBaseLayers = new List<FloorTileLayer>();
}

using System.Collections.Generic;

/// <summary>
/// The floor layers a building's workers are told to work first.
/// </summary>
public class BuildingPriorityLayersData : EntityDataComponent
{
	List<FloorTileLayer> layers = new List<FloorTileLayer>();

	public List<FloorTileLayer> GetLayers()
	{
		return layers;
	}

	public bool TryRemovePriorityLayer(FloorTileLayer layer)
	{
		return layers.Remove(layer);
	}
}

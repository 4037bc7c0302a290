using System.Collections.Generic;

public class FloorTileLayer
{
	public FloorTile parentTile;
	public FloorIntVector2 coord;
	public int layerIndex;
	public Type type;
	public bool isFertile;
	/// <summary>
	/// The road or path laid on the layer; LandRouteID._None for none.
	/// </summary>
	public LandRouteID landRouteTypeId = LandRouteID._None;
	/// <summary>
	/// The corner heights and stored heights, twelve in all, as saves keep them.
	/// </summary>
	public int[] heights = new int[12];
	/// <summary>
	/// The entity standing on the layer: a building, a flora, a deposit.
	/// </summary>
	public Entity occupier;
	/// <summary>
	/// Entities that share the layer with its occupier, such as fish in water.
	/// </summary>
	public List<Entity> environmentOccupiers = new List<Entity>();

	/// <summary>
	/// Turns the layers of a route into steps, each pointing to the next.
	/// </summary>
	public static void ConvertListToDirections(List<FloorTileLayerRef> layerRefs, List<FloorTileLayerDirectionsItem> items)
	{
		for (int i = 0; i < layerRefs.Count; i++)
		{
			FloorIntVector2 next = i + 1 < layerRefs.Count ? layerRefs[i + 1].coord : layerRefs[i].coord;
			items.Add(new FloorTileLayerDirectionsItem
			{
				coord = layerRefs[i].coord,
				layerIndex = layerRefs[i].layerIndex,
				direction = new FloorIntVector2(next.x - layerRefs[i].coord.x, next.y - layerRefs[i].coord.y),
			});
		}
	}

	public bool IsFertile()
	{
		return isFertile;
	}

	public bool HasOccupier<T>(out T occupier) where T : Entity
	{
		occupier = this.occupier as T;
		return occupier != null;
	}

	public bool HasEnvironmentOccupier(EntityInfo.Type type)
	{
		return environmentOccupiers.Exists(occupier => occupier.type == type);
	}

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

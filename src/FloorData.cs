using System.Collections.Generic;

/// <summary>
/// The floor of a game: its tiles, and the land masses (islands) they form.
/// </summary>
public class FloorData
{
	public int width;
	public int height;
	/// <summary>
	/// Row by row: the tile at (x, y) is at y * width + x.
	/// </summary>
	public FloorTile[] tiles;
	public List<LandMass> landMasses = new List<LandMass>();

	/// <summary>
	/// The tile at the coord; null off the map.
	/// </summary>
	public FloorTile GetFloorTile(FloorIntVector2 coord)
	{
		if (coord.x < 0 || coord.y < 0 || coord.x >= width || coord.y >= height)
		{
			return null;
		}
		return tiles[coord.y * width + coord.x];
	}

	/// <summary>
	/// The land layer of the tile at the coord; null where there is none.
	/// </summary>
	public FloorTileLayer GetLandLayer(FloorIntVector2 coord)
	{
		FloorTile tile = GetFloorTile(coord);
		return tile != null ? tile.layers.Find(layer => layer.type == FloorTileLayer.Type.LAND) : null;
	}

	/// <summary>
	/// The corner of its tile nearest a world position (0 to 3 = TL, TR, BL, BR); tile (x, y) is
	/// centred on world (x, y).
	/// </summary>
	public int GetCornerIndex(UnityEngine.Vector3 position)
	{
		bool isRight = position.x >= UnityEngine.Mathf.RoundToInt(position.x);
		bool isTop = position.y >= UnityEngine.Mathf.RoundToInt(position.y);
		return (isTop ? 0 : 2) + (isRight ? 1 : 0);
	}

	/// <summary>
	/// The side of its tile nearest a world position (0 to 3 = S, W, E, N).
	/// </summary>
	public int GetSideIndex(UnityEngine.Vector3 position)
	{
		float dx = position.x - UnityEngine.Mathf.RoundToInt(position.x);
		float dy = position.y - UnityEngine.Mathf.RoundToInt(position.y);
		if (System.Math.Abs(dx) > System.Math.Abs(dy))
		{
			return dx < 0 ? 1 : 2;
		}
		return dy < 0 ? 0 : 3;
	}

	/// <summary>
	/// The layer a ref names; null where it is gone.
	/// </summary>
	public FloorTileLayer GetFloorTileLayer(FloorTileLayerRef layerRef)
	{
		FloorTile tile = GetFloorTile(layerRef.coord);
		return tile != null && layerRef.layerIndex < tile.layers.Count ? tile.layers[layerRef.layerIndex] : null;
	}
}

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
}

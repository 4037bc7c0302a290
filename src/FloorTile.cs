using System.Collections.Generic;

public class FloorTile
{
	public FloorIntVector2 coord;
	public List<FloorTileLayer> layers = new List<FloorTileLayer>();
	public Player owner;

	public enum FogOfWar
	{
	}
}

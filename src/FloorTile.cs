public class FloorTile
{
	public Player owner;

	public enum FogOfWar
	{
	}
}

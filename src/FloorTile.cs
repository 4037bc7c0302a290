using System.Collections.Generic;

public class FloorTile
{
	public FloorIntVector2 coord;
	public List<FloorTileLayer> layers = new List<FloorTileLayer>();
	public Player owner;
	/// <summary>
	/// Where the floor render draws the tile.
	/// </summary>
	public UnityEngine.Vector3 renderPosition;
	/// <summary>
	/// Players who have scouted the tile.
	/// </summary>
	public List<Player> scoutedPlayers = new List<Player>();

	/// <summary>
	/// With fog of war on, a player sees only its own tiles and those it has scouted.
	/// </summary>
	public FogOfWarState GetFogOfWar(Player player)
	{
		return !Game.instance.isFogOfWar || owner == player || scoutedPlayers.Contains(player) ? FogOfWarState.CLEAR : FogOfWarState.HIDDEN;
	}

	public enum FogOfWar
	{
	}
}

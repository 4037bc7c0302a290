/*
 * Holds players and teams. Find returns null when no player has the given game id, and
 * GetOtherPlayers builds a new list.
 */
using System.Collections.Generic;

public class PlayerManager
{
	public List<Player> players = new List<Player>();
	public List<Team> teams = new List<Team>();

	public Player GetPlayerByGameId(byte gameId)
	{
		return players.Find(player => player.gameId == gameId);
	}

	public List<Player> GetOtherPlayers(Player player)
	{
		return players.FindAll(other => other != player);
	}
}

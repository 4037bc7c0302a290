/*
 * Holds a team's players and a gameplay state field.
 */
using System.Collections.Generic;

public class Team
{
	public enum GameplayState
	{
	}

	public List<Player> players = new List<Player>();
	public Player.GameplayState gameplayState;
}

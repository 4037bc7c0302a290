using System.Collections.Generic;

/// <summary>
/// A team's places in a multiplayer game.
/// </summary>
public class MultiplayerTeamSpec
{
	public List<MultiplayerPlayerSpec> playerSpecs = new List<MultiplayerPlayerSpec>();
}

/// <summary>
/// One place in a multiplayer game: who holds it in the room, and whether the computer plays it.
/// </summary>
public class MultiplayerPlayerSpec
{
	/// <summary>
	/// The room's number for the player in this place; -1 for none yet.
	/// </summary>
	public int actorNumber = -1;
	public bool isAI;
	public bool isHost;
	public string lastPlayerName;
}

/// <summary>
/// Stores the tick at which a player's game completed and whether they won.
/// </summary>
public class PlayerGameCompleteData
{
	public int gameCompleteTick;

	public bool hasWon;
}

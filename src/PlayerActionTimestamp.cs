/// <summary>
/// A periodic step of a player, booked for a tick; one with an interval is booked again after it
/// runs.
/// </summary>
public class PlayerActionTimestamp
{
	public Player player;
	public Player.Action action;
	public int interval;
}

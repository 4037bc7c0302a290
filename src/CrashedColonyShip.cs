/// <summary>
/// A wrecked colony ship lying in the world; the first player to hold its tile recovers it.
/// </summary>
public class CrashedColonyShip : Flora
{
	public Player recoveringPlayer;

	public void OnRecovered(Player player)
	{
		recoveringPlayer = player;
	}
}

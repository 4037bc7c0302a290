/// <summary>
/// A wrecked colony ship lying in the world; a player can recover it.
/// </summary>
public class CrashedColonyShip : Flora
{
	public Player recoveringPlayer;
}

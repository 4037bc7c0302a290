/// <summary>
/// A standing stone controlled by whoever owns the tile it stands on.
/// </summary>
public class Runestone : Structure
{
	public Player controllingPlayer;

	public void RecheckControllingPlayer()
	{
		controllingPlayer = occupierData.mainBaseLayer.parentTile.owner;
	}
}

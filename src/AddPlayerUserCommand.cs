/// <summary>
/// Adds a computer player to the game, with the next game id.
/// </summary>
public class AddPlayerUserCommand : UserCommand
{
	public override byte byteTypeId
	{
		get
		{
			return 13;
		}
		set
		{
		}
	}

	public override bool Process()
	{
		byte gameId = (byte)Game.instance.playerManager.players.Count;
		var player = new Player();
		player.OnCreation(gameId, "Computer " + gameId);
		player.CreateAI(null);
		Game.instance.playerManager.players.Add(player);
		return true;
	}
}

/// <summary>
/// The player raises the size of its military by one.
/// </summary>
public class IncreaseMilitarySizeUserCommand : UserCommand
{
	public override byte byteTypeId
	{
		get
		{
			return 11;
		}
		set
		{
		}
	}

	public override bool Process()
	{
		Player player = Game.instance.playerManager.GetPlayerByGameId(playerId);
		if (player == null)
		{
			return false;
		}
		player.militarySize++;
		return true;
	}
}

/// <summary>
/// The player scouts a tile: its fog of war clears for that player, who comes to know it.
/// </summary>
public class ScoutUserCommand : UserCommand
{
	FloorTileLayerRef layerRef = new FloorTileLayerRef();

	public ScoutUserCommand()
	{
	}

	public ScoutUserCommand(FloorTileLayer layer)
	{
		layerRef = layer.GetRef();
	}

	public override byte byteTypeId
	{
		get
		{
			return 14;
		}
		set
		{
		}
	}

	/// <summary>
	/// The scout input records the command without a player: it is the local player's.
	/// </summary>
	public override bool Process()
	{
		Player player = Game.instance.playerManager.GetPlayerByGameId(playerId) ?? Player.me;
		FloorTileLayer layer = Game.instance.floorData.GetFloorTileLayer(layerRef);
		if (layer == null)
		{
			return false;
		}
		layer.parentTile.scoutedPlayers.Add(player);
		player.Discover(layer.parentTile);
		return true;
	}

	public override FloorTileLayer GetFocusLayer()
	{
		return Game.instance.floorData.GetFloorTileLayer(layerRef);
	}

	public override int Serialise(byte[] buffer, int offset)
	{
		offset = layerRef.Serialise(buffer, offset);
		return base.Serialise(buffer, offset);
	}

	public override int Deserialise(byte[] buffer, int offset)
	{
		offset = layerRef.Deserialise(buffer, offset);
		return base.Deserialise(buffer, offset);
	}
}

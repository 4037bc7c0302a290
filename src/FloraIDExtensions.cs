/// <summary>
/// A kind of flora's info in the game's codex.
/// </summary>
public static class FloraIDExtensions
{
	public static FloraInfo ToInfo(this FloraID floraTypeId)
	{
		return Game.instance.codex.GetInfo<FloraInfo>(EntityInfo.Type.FLORA, (int)floraTypeId);
	}
}

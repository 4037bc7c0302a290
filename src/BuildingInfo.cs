/// <summary>
/// A kind of building: the age it belongs to, and whether it can be built in this game.
/// </summary>
public class BuildingInfo : EntityInfo
{
	public BuildingID typeId;
	public Age age;
	public bool isAvailable;
	/// <summary>
	/// How many of it a player may have; 0 for no limit.
	/// </summary>
	public int maxAmount;

	public override string GetName()
	{
		return Lexicon.GetName(typeId);
	}

	public string GetDescription()
	{
		return Lexicon.GetDescription(typeId);
	}
}

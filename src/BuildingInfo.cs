/// <summary>
/// A kind of building: the age it belongs to.
/// </summary>
public class BuildingInfo : EntityInfo
{
	public BuildingID typeId;
	public Age age;

	public override string GetName()
	{
		return Lexicon.GetName(typeId);
	}

	public string GetDescription()
	{
		return Lexicon.GetDescription(typeId);
	}
}

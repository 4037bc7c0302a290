/// <summary>
/// A Flora subclass that adds a natural resource type id field.
/// </summary>
public class MountainNaturalResourceMine : Flora
{
	public NaturalResourceID naturalResourceTypeId;

}

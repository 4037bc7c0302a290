public class MountainNaturalResourceMine : Entity
{
	public NaturalResourceID naturalResourceTypeId;

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.RESOURCE; }
	}
}

/// <summary>
/// A Unit of a given BoatID type, whose name comes from that id's GetName.
/// </summary>
public class Boat : Unit
{
	public enum NavigationType
	{
	}

	public BoatID typeId;

	public override string GetName()
	{
		return typeId.GetName();
	}
}

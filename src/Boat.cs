public class Boat : Unit
{
	public enum NavigationType
	{
	}

	public BoatID typeId;
}

/// <summary>
/// A Boat subclass that scopes its TargetMode enum under FishingBoat.
/// </summary>
public class FishingBoat : Boat
{
	public enum TargetMode
	{
	}
}

/// <summary>
/// Contains only an empty nested Status enum.
/// </summary>
public class PlayerRelationship
{
	public enum Status
	{
	}
}

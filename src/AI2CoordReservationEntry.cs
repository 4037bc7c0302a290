/// <summary>
/// Scopes the Type enum, so code names it AI2CoordReservationEntry.Type.
/// </summary>
public class AI2CoordReservationEntry
{
	public enum Type
	{
	}
}

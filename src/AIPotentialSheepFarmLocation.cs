/// <summary>
/// Scopes the LimitedReason enum under AIPotentialSheepFarmLocation.
/// </summary>
public class AIPotentialSheepFarmLocation
{
	public enum LimitedReason
	{
	}
}

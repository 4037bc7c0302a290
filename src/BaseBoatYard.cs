/// <summary>
/// Scopes the ProductionState enum under BaseBoatYard.
/// </summary>
public class BaseBoatYard
{
	public enum ProductionState
	{
	}
}

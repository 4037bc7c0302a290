/// <summary>
/// Scopes the Type enum under BuildingResourceExchangeRequest.
/// </summary>
public class BuildingResourceExchangeRequest
{
	public enum Type
	{
	}
}

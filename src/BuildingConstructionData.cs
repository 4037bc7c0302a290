/// <summary>
/// Scopes the State enum, so code names it BuildingConstructionData.State.
/// </summary>
public class BuildingConstructionData
{
	public enum State
	{
	}
}

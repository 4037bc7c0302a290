/// <summary>
/// Scopes the State enum, so code names it BuildingTechResearchData.State.
/// </summary>
public class BuildingTechResearchData
{
	public enum State
	{
	}
}

/// <summary>
/// Holds a research project's TechID and scopes its State enum.
/// </summary>
public class BuildingTechResearchProject
{
	public TechID techId;

	public enum State
	{
	}
}

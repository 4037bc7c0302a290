public class BuildingTechResearchProject
{
	public enum State
	{
	}
}

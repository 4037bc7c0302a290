/// <summary>
/// Scopes the State enum, so code names it BuildingDeconstructionData.State.
/// </summary>
public class BuildingDeconstructionData
{
	public enum State
	{
	}
}

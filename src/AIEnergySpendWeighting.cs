/// <summary>
/// Scopes the Type enum, so code names it AIEnergySpendWeighting.Type.
/// </summary>
public class AIEnergySpendWeighting
{
	public enum Type
	{
	}
}

/// <summary>
/// Research of every tech at once, as a sandbox rule.
/// </summary>
public partial class Player
{
	public bool HasResearchedAllTech()
	{
		foreach (TechID techId in EnumUtil.GetValues<TechID>())
		{
			if (!HasResearchedTech(techId))
			{
				return false;
			}
		}
		return true;
	}

	//---------------------------------------------------------------------------------------------------
	public void ResearchAllTechs()
	{
		foreach (TechID techId in EnumUtil.GetValues<TechID>())
		{
			CompleteResearch(techId, Game.instance.gameTick);
		}
	}
}

/// <summary>
/// A tech with the ticks at which its research started and completed.
/// </summary>
public class PlayerResearchStatsEntry
{
	public TechID techId;
	public int startResearchTick;
	public int completeResearchTick;
}

public class PlayerResearchStatsEntry
{
}

/// <summary>
/// A pooled separator between two groups of victory conditions.
/// </summary>
public class GameScenarioVictoryGroupSepRowUI : AssetPoolItem
{
}

/// <summary>
/// A mod a map depends on; its panel only clears these rows.
/// </summary>
public class ScenarioManagerPanelModDependencyRowUI : AssetPoolItem
{
}

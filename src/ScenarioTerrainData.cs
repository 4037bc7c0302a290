public class ScenarioTerrainData
{
}

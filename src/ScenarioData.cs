public class ScenarioData
{
}

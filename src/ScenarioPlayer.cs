public class ScenarioPlayer
{
}

public class GameEnvironmentVariables
{
}

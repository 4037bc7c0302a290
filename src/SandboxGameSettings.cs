public class SandboxGameSettings
{
}

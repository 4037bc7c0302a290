public class Codex
{
}

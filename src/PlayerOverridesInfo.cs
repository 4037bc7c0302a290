public class PlayerOverridesInfo
{
}

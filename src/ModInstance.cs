public class ModInstance
{
}

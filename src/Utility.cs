public class Utility
{
}

public class Requirement
{
}

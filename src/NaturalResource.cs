public class NaturalResource
{
}

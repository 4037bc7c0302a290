public class NaturalResourceGroup
{
}

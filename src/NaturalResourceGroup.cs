public class NaturalResourceGroup
{
	public int id;
}

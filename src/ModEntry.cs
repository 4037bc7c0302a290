public class ModEntry
{
	public enum Type
	{
		Workshop,
		Local,
		Core,
		MapEmbedded,
	}
}

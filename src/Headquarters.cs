public class Headquarters : Building
{
	/// <summary>
	/// The headquarters is no kind of building that can be built, so it goes by its own name.
	/// </summary>
	public override string GetName()
	{
		return Lexicon.GetLocalizedText("Headquarters");
	}
}

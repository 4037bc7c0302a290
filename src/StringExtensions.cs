/// <summary>
/// Formatting of the game's texts.
/// </summary>
public static class StringExtensions
{
	public static string FormatString(this string format, params object[] args)
	{
		return string.Format(format, args);
	}

	/// <summary>
	/// Turns the game's own markup into rich text: a hotkey shows in bold.
	/// </summary>
	public static string ParseGameText(this string text)
	{
		return text.Replace("<hotkey>", "<b>").Replace("</hotkey>", "</b>");
	}
}

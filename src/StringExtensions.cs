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
	/// An item's name as it stands in a sentence.
	/// </summary>
	public static string ToItemName(this string name)
	{
		return name.ToLowerInvariant().Replace('_', ' ');
	}

	/// <summary>
	/// A building's name as one building of the kind: "the Workshop".
	/// </summary>
	public static string ToBuildingInstance(this string name)
	{
		return "the " + name;
	}

	/// <summary>
	/// Marks a key as a hotkey in the game's own markup.
	/// </summary>
	public static string ToHotkey(this string key)
	{
		return "<hotkey>" + key + "</hotkey>";
	}

	/// <summary>
	/// Turns the game's own markup into rich text: a hotkey shows in bold.
	/// </summary>
	public static string ParseGameText(this string text)
	{
		return text.Replace("<hotkey>", "<b>").Replace("</hotkey>", "</b>");
	}
}

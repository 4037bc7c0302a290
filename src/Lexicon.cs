using I2.Loc;
using UnityEngine;

/// <summary>
/// Names of the game's ids through the terms, falling back to the id's own name.
/// </summary>
public static class Lexicon
{
	//---------------------------------------------------------------------------------------------------
	public static string GetLocalizedText(string term)
	{
		return LocalizationManager.GetTranslation(term) ?? term;
	}


	//---------------------------------------------------------------------------------------------------
	public static string GetName(this FullScreenMode fullScreenMode)
	{
		return LocalizationManager.GetTranslation("FullScreenMode_" + fullScreenMode) ?? fullScreenMode.ToString();
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetName(this HotKeyID hotKeyId)
	{
		return LocalizationManager.GetTranslation("HotKey_" + hotKeyId) ?? hotKeyId.ToString();
	}
}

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
	/// <summary>
	/// The term named "{enum type}_{id}{suffix}", else the fallback.
	/// </summary>
	static string Term<T>(T id, string suffix, string fallback)
	{
		return LocalizationManager.GetTranslation(typeof(T).Name + "_" + id + suffix) ?? fallback;
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetDescription(ScenarioVictoryID typeId, bool useEnglishOverride = false)
	{
		// The terms are in English only, so the override changes nothing.
		return Term(typeId, "_Description", typeId.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetDescription(ScenarioVictoryMeasurementId typeId)
	{
		return Term(typeId, "_Description", typeId.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetName(BuildingID buildingTypeId)
	{
		return Term(buildingTypeId, "", buildingTypeId.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetPluralName(BuildingID buildingTypeId)
	{
		return Term(buildingTypeId, "_Plural", buildingTypeId + "s");
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetPluralName(BoatID boatTypeId)
	{
		return Term(boatTypeId, "_Plural", boatTypeId + "s");
	}

	//---------------------------------------------------------------------------------------------------
	public static string ToName(this BoatID boatTypeId)
	{
		return Term(boatTypeId, "", boatTypeId.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string ToName(this ItemID itemTypeId)
	{
		return Term(itemTypeId, "", itemTypeId.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string ToName(this TechID techId)
	{
		return Term(techId, "", techId.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string ToName(this TraderReputation traderReputation)
	{
		return Term(traderReputation, "", traderReputation.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string ToShort(this Age age)
	{
		return Term(age, "_Short", age.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetName(this FullScreenMode fullScreenMode)
	{
		return Term(fullScreenMode, "", fullScreenMode.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetName(this HotKeyID hotKeyId)
	{
		return Term(hotKeyId, "", hotKeyId.ToString());
	}
}

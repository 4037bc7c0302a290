using I2.Loc;
using UnityEngine;

/// <summary>
/// Names of the game's ids through the terms, falling back to the id's own name.
/// </summary>
public static class Lexicon
{
	public enum HelpType
	{
		ColonyStatsPanel_GlobalProductivity,
		ColonyStatsPanel_ResourceJourneyTimes,
		ColonyStatsPanel_ColonyIncome,
		MapPanel,
		MarketPanel,
	}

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
	public static string GetTutorialDialogue(TutorialDialogueID dialogueId)
	{
		return Term(dialogueId, "", dialogueId.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetDescription(InputManager.InputMode inputMode)
	{
		return Term(inputMode, "_Description", "");
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetDescription(ScenarioVictoryMeasurementId typeId)
	{
		return Term(typeId, "_Description", typeId.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string GetDescription(BuildingID buildingTypeId)
	{
		return Term(buildingTypeId, "_Description", "");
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
	/// <summary>
	/// The name of any id: its term "{enum type}_{id}", else the id itself.
	/// </summary>
	public static string ToName<T>(this T id) where T : struct, System.Enum
	{
		return Term(id, "", id.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	public static string ToShort(this Age age)
	{
		return Term(age, "_Short", age.ToString());
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The name of any id, as ToName gives it.
	/// </summary>
	public static string GetName<T>(this T id) where T : struct, System.Enum
	{
		return id.ToName();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A floor layer is named by its kind: land or water.
	/// </summary>
	public static string GetName(FloorTileLayer floorTileLayer)
	{
		return floorTileLayer.type.ToName();
	}
}

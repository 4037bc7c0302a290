/*
 * Gives the scenario editor counts of the map's content, removal of single flora and water
 * content, and a check of the map. Each removal first unlinks the entity from every collection
 * that indexes it, then destroys it. The check collects one error for a missing title, one for no
 * players, and one for each player whose start is not on land. It stores that list on the current
 * editor scenario and marks the scenario playable only when the list is empty.
 */
using System.Collections.Generic;

public partial class Game
{
	//---------------------------------------------------------------------------------------------------
	public int GetFloraCount()
	{
		return floras.Count;
	}

	public int GetFishCount()
	{
		return waterContents.Count;
	}

	public List<Ice> GetAllIces()
	{
		return ices;
	}

	//---------------------------------------------------------------------------------------------------
	public void DestroyWaterContent(WaterContent waterContent)
	{
		waterContents.Remove(waterContent);
		// The water content is also dropped from its main base layer's occupiers, so that layer no
		// longer holds the destroyed entity.
		waterContent.occupierData.mainBaseLayer.environmentOccupiers.Remove(waterContent);
		DestroyEntity(waterContent);
	}

	public void DestroyFlora(Flora flora)
	{
		floras.Remove(flora);
		// floraDict must already have an entry for this flora's type; a missing key throws
		// KeyNotFoundException.
		floraDict[flora.typeId].Remove(flora);
		DestroyEntity(flora);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Checks the map in the editor: it needs a title and players, each starting on land. A map
	/// with no faults is playable.
	/// </summary>
	public void VerifyScenarioEditorMap()
	{
		var errors = new List<ScenarioGameVerificationError>();
		if (string.IsNullOrEmpty(editorCurrentScenarioGame.title))
		{
			errors.Add(new ScenarioGameVerificationError { type = ScenarioGameVerificationError.Type.No_Title });
		}
		if (editorCurrentScenarioGame.scenarioData.players.Count == 0)
		{
			errors.Add(new ScenarioGameVerificationError { type = ScenarioGameVerificationError.Type.No_Players });
		}
		foreach (ScenarioPlayer player in editorCurrentScenarioGame.scenarioData.players)
		{
			if (floorData.GetLandLayer(player.startCoord) == null)
			{
				// This error carries the start coord, with hasLocation set, so it can be tied to a
				// place on the map.
				errors.Add(new ScenarioGameVerificationError { type = ScenarioGameVerificationError.Type.Player_Start_Not_On_Land, hasLocation = true, coord = player.startCoord });
			}
		}
		// The list is replaced on every run, so errors from an earlier check never linger.
		editorCurrentScenarioGame.tempVerificationErrors = errors;
		editorCurrentScenarioGame.isVerifiedPlayable = errors.Count == 0;
	}

	public void RefreshScenarioEditorMapVerification()
	{
		VerifyScenarioEditorMap();
	}
}

using System.Collections.Generic;

/// <summary>
/// The construction panel. Only what it offers is kept here: the buildings of the codex.
/// </summary>
public class ConstructionPanelUI : CorePanelUI
{
	public List<BuildingID> buildingIds = new List<BuildingID>();

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Reads the buildings anew, after the codex has been made again.
	/// </summary>
	public void Reload()
	{
		buildingIds.Clear();
		foreach (BuildingInfo buildingInfo in Game.instance.codex.buildings)
		{
			buildingIds.Add(buildingInfo.typeId);
		}
	}
}

using System.Collections.Generic;

/// <summary>
/// The tech research overview. Only its categories are read here: the ages of the codex's
/// buildings, in order.
/// </summary>
public class TechResearchOverview2PanelUI : CorePanelUI
{
	public List<Age> categories = new List<Age>();

	//---------------------------------------------------------------------------------------------------
	public void CalculateCategories()
	{
		categories.Clear();
		foreach (BuildingInfo buildingInfo in Game.instance.codex.buildings)
		{
			if (!categories.Contains(buildingInfo.age))
			{
				categories.Add(buildingInfo.age);
			}
		}
		categories.Sort();
	}
}

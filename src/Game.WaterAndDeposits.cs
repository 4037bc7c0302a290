/*
 * Exposes the water contents and rebuilds deposit groups on demand. Every NaturalResource in
 * entityDict is split by GroupTouching using a same-typeId test. Each member list becomes a
 * numbered group, and its members point back to it through groupId.
 */
using System.Collections.Generic;
using System.Linq;

public partial class Game
{
	//---------------------------------------------------------------------------------------------------
	public List<WaterContent> GetAllWaterContents()
	{
		// Returns the game's own list, not a copy, so a caller's changes are seen by the game.
		return waterContents;
	}

	//---------------------------------------------------------------------------------------------------
	public void ForceProcessWaterContentGroups()
	{
		OnProcessWaterContentGroups();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Groups the deposits now: deposits of one kind next to each other, side or corner, share a
	/// group.
	/// </summary>
	public void ForceProcessNaturalGroups()
	{
		naturalResources = entityDict.Values.OfType<NaturalResource>().ToList();
		// Cleared first because ids restart at zero below.
		naturalResourceGroups.Clear();
		naturalResourceGroupDict.Clear();
		foreach (List<NaturalResource> members in GroupTouching(naturalResources, (a, b) => a.typeId == b.typeId))
		{
			// Ids follow creation order, so the third group made gets id 2 and sits at index 2.
			var group = new NaturalResourceGroup { id = naturalResourceGroups.Count, naturalResourceTypeId = members[0].typeId, naturalResources = members };
			members.ForEach(naturalResource => naturalResource.groupId = group.id);
			naturalResourceGroups.Add(group);
			naturalResourceGroupDict[group.id] = group;
		}
	}
}

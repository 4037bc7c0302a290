using System.Collections.Generic;
using System.Linq;

public class NaturalResourceGroup
{
	public int id;

	public NaturalResourceID naturalResourceTypeId;
	public List<NaturalResource> naturalResources = new List<NaturalResource>();

	/// <summary>
	/// How much of the group the player can see: the amounts of its deposits on tiles the player
	/// has uncovered.
	/// </summary>
	public int GetVisibleAmount(Player player)
	{
		return player.visibleNaturalResourceGroupIdDict[naturalResourceTypeId].Contains(id)
			? naturalResources.Sum(naturalResource => naturalResource.amount)
			: 0;
	}
}

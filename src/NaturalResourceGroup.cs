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

	public int GetTotalAmount()
	{
		return naturalResources.Sum(naturalResource => naturalResource.amount);
	}

	/// <summary>
	/// The mean position of its deposits, rounded to a tile.
	/// </summary>
	public FloorIntVector2 GetCentreCoord()
	{
		return FloorIntVector2.GetCentre(naturalResources.Select(naturalResource => naturalResource.occupierData.mainBaseLayer.coord));
	}
}

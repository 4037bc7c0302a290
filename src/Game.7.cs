using System.Collections.Generic;
using System.Linq;

public partial class Game
{
	//---------------------------------------------------------------------------------------------------
	public List<WaterContent> GetAllWaterContents()
	{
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
		naturalResourceGroups.Clear();
		naturalResourceGroupDict.Clear();
		foreach (NaturalResource naturalResource in naturalResources)
		{
			naturalResource.groupId = -1;
		}
		foreach (NaturalResource first in naturalResources)
		{
			if (first.groupId > -1)
			{
				continue;
			}
			var group = new NaturalResourceGroup { id = naturalResourceGroups.Count, naturalResourceTypeId = first.typeId };
			var open = new Stack<NaturalResource>();
			first.groupId = group.id;
			open.Push(first);
			while (open.Count > 0)
			{
				NaturalResource naturalResource = open.Pop();
				group.naturalResources.Add(naturalResource);
				foreach (NaturalResource other in naturalResources)
				{
					if (other.groupId == -1 && other.typeId == group.naturalResourceTypeId
						&& FloorIntVector2.VeryCheapDistance(other.occupierData.mainBaseLayer.coord, naturalResource.occupierData.mainBaseLayer.coord) <= 1f)
					{
						other.groupId = group.id;
						open.Push(other);
					}
				}
			}
			naturalResourceGroups.Add(group);
			naturalResourceGroupDict[group.id] = group;
		}
	}
}

/*
 * Holds a building's proximity boost info, the set of target coords and the list of target
 * entities. The coord set compares coords by x and y through FloorIntVector2IDComparer, so an
 * equal coord is stored only once, while AddTargetEntity appends without checking for duplicates.
 */
using System.Collections.Generic;

public class BuildingProximityBoostData : EntityDataComponent
{
	public BuildingProximityBoostDataInfo info = new BuildingProximityBoostDataInfo();
	/// <summary>
	/// The coords whose entities this building boosts.
	/// </summary>
	public HashSet<FloorIntVector2> targetCoordHash = new HashSet<FloorIntVector2>(FloorIntVector2IDComparer.instance);
	public List<Entity> targetEntities = new List<Entity>();

	public BuildingProximityBoostDataInfo GetInfo()
	{
		return info;
	}

	public void AddTargetEntity(Entity entity)
	{
		targetEntities.Add(entity);
	}
}

using System.Collections.Generic;

/// <summary>
/// The footprint of a building or utility: the offsets of its layers from its main layer, facing
/// north.
/// </summary>
public class BuildingBase
{
	public List<BuildingBaseOffset> baseOffsets = new List<BuildingBaseOffset>();
}

using System.Collections.Generic;

/// <summary>
/// One island: the coords of its land tiles.
/// </summary>
public class LandMass
{
	public List<FloorIntVector2> coords = new List<FloorIntVector2>();
}

using System.Collections.Generic;
using System.Linq;

public class WaterContentGroup
{
	public int id;
	public WaterContentID waterContentTypeId;
	public List<WaterContent> waterContents = new List<WaterContent>();

	/// <summary>
	/// The mean position of its fish, rounded to a tile.
	/// </summary>
	public FloorIntVector2 GetCentreCoord()
	{
		return FloorIntVector2.GetCentre(waterContents.Select(waterContent => waterContent.occupierData.mainBaseLayer.coord));
	}
}

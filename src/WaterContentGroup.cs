using System.Collections.Generic;

public class WaterContentGroup
{
	public int id;
	public WaterContentID waterContentTypeId;
	public List<WaterContent> waterContents = new List<WaterContent>();
}

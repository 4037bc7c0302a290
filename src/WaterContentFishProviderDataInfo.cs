using System.Collections.Generic;

/// <summary>
/// What fishing a water content gives.
/// </summary>
public class WaterContentFishProviderDataInfo
{
	public enum LocationType
	{
	}

	public List<ItemStack> resourcesGenerated = new List<ItemStack>();
}

public class WaterContentFishProviderDataInfo
{
	public enum LocationType
	{
	}
}

public class MapGenerationSettings
{
	public enum CoastalRocksType
	{
	}

	public enum FishAmountType
	{
	}

	public enum NaturalResourceAmountType
	{
	}

	public enum RunestoneAmountType
	{
	}

	public enum SizeType
	{
	}

	public enum TreeAmountType
	{
	}

	public enum WaterAmountType
	{
	}
}

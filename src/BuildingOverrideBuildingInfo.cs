public class BuildingOverrideBuildingInfo
{
	public enum BuildingPresetState
	{
		Disabled,
	}
}

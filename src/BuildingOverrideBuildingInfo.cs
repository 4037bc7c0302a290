/// <summary>
/// Holds a preset state whose only listed value, Disabled, is 0 and so also the default.
/// </summary>
public class BuildingOverrideBuildingInfo
{
	public enum BuildingPresetState
	{
		Disabled,
	}

	public BuildingPresetState presetState;
}

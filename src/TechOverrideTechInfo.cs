/// <summary>
/// Contains only a nested TechPresetType enum with no values.
/// </summary>
public class TechOverrideTechInfo
{
	public enum TechPresetType
	{
	}
}

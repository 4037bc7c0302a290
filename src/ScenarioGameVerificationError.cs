/// <summary>
/// A fault the map editor's verification finds in the edited map, and where it is when it has a
/// place.
/// </summary>
public class ScenarioGameVerificationError
{
	public enum Type
	{
		No_Title,
		No_Thumbnail,
		Local_Mod_Activated,
		No_Players,
		Player_Start_Not_On_Land,
	}

	public Type type;
	public bool hasLocation;
	public FloorIntVector2 coord;

	//---------------------------------------------------------------------------------------------------
	public string GetName()
	{
		return I2.Loc.LocalizationManager.GetTranslation("ScenarioGameVerificationError_" + type) ?? type.ToString();
	}

	//---------------------------------------------------------------------------------------------------
	public void GoToLocation()
	{
		if (hasLocation)
		{
			CameraManager.instance.CentreOnFloorPosition(coord);
		}
	}
}

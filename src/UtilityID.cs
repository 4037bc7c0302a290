/// <summary>
/// Only Scenario_Player_Start_Marker is declared, as value 0.
/// </summary>
public enum UtilityID
{
	Scenario_Player_Start_Marker,
}

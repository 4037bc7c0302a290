/// <summary>
/// Lists building types; their order sets their values from Space_Port at 0 to Harbour at 13, which
/// the victory row steps through.
/// </summary>
public enum BuildingID
{
	Space_Port,
	Space_Port_Large,
	Monument_Large,
	Monument_Medium,
	Monument_Small,
	Fishing_Station,
	Lumberjack_Hut,
	Watchtower,
	Workshop,
	Residence,
	Forestry,
	Blast_Furnace,
	Well,
	Harbour,
}

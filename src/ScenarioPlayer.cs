/// <summary>
/// A player a scenario is made for: its colour, and where it starts.
/// </summary>
public class ScenarioPlayer
{
	public PlayerColourId colourId;
	public FloorIntVector2 startCoord;
	/// <summary>
	/// The uid of the marker of its start position in the map editor; 0 for none.
	/// </summary>
	public int startMarkerUId;

	public Utility GetStartMarker()
	{
		return Game.instance.GetEntityByUId<Utility>(startMarkerUId);
	}

	/// <summary>
	/// Places the marker on the layer, turned to the rotation.
	/// </summary>
	public void CreateStartMarker(FloorTileLayer floorTileLayer, FloorIntVector2 rotation)
	{
		var marker = new Utility { typeId = UtilityID.Scenario_Player_Start_Marker };
		marker.occupierData.rotation = rotation;
		marker.occupierData.mainBaseLayer = floorTileLayer;
		floorTileLayer.occupier = marker;
		Game.instance.AddEntity(marker);
		startMarkerUId = marker.uid;
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel about the selected entity, with its side panels; the tutorial may keep it from being
/// closed.
/// </summary>
public class EntityInfoPanel2UI : CorePanelUI
{
	public Button closeBtn;

	[Header("Vehicle Stop Transport Rules")]
	public GameObject selectVehicleStopTransportRulesSidePanelGrp;
	/// <summary>
	/// What the side panel adds rules to: the boat's or the train's stop, in the route as it is or
	/// as it is being edited.
	/// </summary>
	public TransportBoat sidePanelBoat;
	public bool isSidePanelModifying;
	public VehicleStop sidePanelVehicleStop;

	//---------------------------------------------------------------------------------------------------
	public void SetCloseable(bool isCloseable)
	{
		closeBtn.gameObject.SetActive(isCloseable);
	}

	//---------------------------------------------------------------------------------------------------
	public void OpenSelectVehicleStopTransportRulesSidePanel(TransportBoat boat, Train train, bool isModifying, VehicleStop vehicleStop)
	{
		sidePanelBoat = boat;
		isSidePanelModifying = isModifying;
		sidePanelVehicleStop = vehicleStop;
		selectVehicleStopTransportRulesSidePanelGrp.SetActive(true);
	}
}

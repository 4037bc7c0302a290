using System.Collections.Generic;

public class TransportBoat : Boat
{
	public bool isColonyShip;

	public enum ControlState
	{
	}

	public enum FulfillmentType
	{
	}

	public enum TargetMode
	{
	}

	public List<VehicleStop> vehicleStops = new List<VehicleStop>();

	public VehicleStop FindVehicleStopByUId(int uid)
	{
		return vehicleStops.Find(stop => stop.uid == uid);
	}
}

using System;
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
	/// <summary>
	/// The route as the player edits it, before it is applied.
	/// </summary>
	public List<VehicleStop> modifyingVehicleStops = new List<VehicleStop>();
	/// <summary>
	/// The stop the boat is heading for or docked at, and how far along the way there it is, 0 to 1.
	/// </summary>
	public VehicleStop currentVehicleStop;
	public float progress;
	public Building targetPort;
	public Building dockedPort;
	public EntityStorageData storageData = new EntityStorageData();

	/// <summary>
	/// The port and whether the boat has docked there (true) or left it (false).
	/// </summary>
	public event Action<Building, bool> onDockedStateChanged;

	public VehicleStop FindVehicleStopByUId(int uid)
	{
		return vehicleStops.Find(stop => stop.uid == uid);
	}

	public bool IsDocked()
	{
		return dockedPort != null;
	}

	public float GetProgress()
	{
		return progress;
	}

	/// <summary>
	/// Docks at the port, or leaves the port it is docked at with null.
	/// </summary>
	public void SetDockedPort(Building port)
	{
		Building changedPort = port ?? dockedPort;
		dockedPort = port;
		onDockedStateChanged?.Invoke(changedPort, port != null);
	}

	/// <summary>
	/// Moves the stop by delta places in the edited route: -1 is one place earlier.
	/// </summary>
	public void MoveModifyingVehicleStop(VehicleStop vehicleStop, int delta)
	{
		int index = modifyingVehicleStops.IndexOf(vehicleStop);
		modifyingVehicleStops.RemoveAt(index);
		modifyingVehicleStops.Insert(index + delta, vehicleStop);
	}

	public void RemoveModifyingVehicleStop(VehicleStop vehicleStop)
	{
		modifyingVehicleStops.Remove(vehicleStop);
	}
}

using System;
using System.Collections.Generic;

/// <summary>
/// A train on its route of stations; like a transport boat, it loads and unloads at its stops.
/// </summary>
public class Train
{
	public enum ControlState
	{
	}

	public enum FulfillmentType
	{
	}

	/// <summary>
	/// The route as the player edits it, before it is applied.
	/// </summary>
	public List<VehicleStop> modifyingVehicleStops = new List<VehicleStop>();
	/// <summary>
	/// The stop the train is heading for or stands at, and how far along the way there it is, 0 to 1.
	/// </summary>
	public VehicleStop currentVehicleStop;
	public float progress;
	public Building dockedStation;
	public EntityStorageData storageData = new EntityStorageData();

	/// <summary>
	/// The station and whether the train has stopped there (true) or left it (false).
	/// </summary>
	public event Action<Building, bool> onDockedStateChanged;

	public bool IsDocked()
	{
		return dockedStation != null;
	}

	public float GetProgress()
	{
		return progress;
	}

	public void GetAllStoredItems(List<Item> outItems)
	{
		storageData.GetAllStoredItems(outItems);
	}

	public int GetDestinedItemCount()
	{
		return storageData.GetDestinedItemCount();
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

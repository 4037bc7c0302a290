/// <summary>
/// A link that carries goods from one entity to another: a road between flags, a building's link
/// to its flag, a sea route between ports or a track between stations.
/// </summary>
public class TransportConnection
{
	public enum Type
	{
		BUILDING_FLAG,
		BUILDING,
		ROAD,
		SEA,
		TRACK,
	}

	public int uid;
	public Type type;
	public Entity start;
	public Entity end;
	/// <summary>
	/// The journey time in ticks, the same for every item, once a vehicle has made the journey.
	/// </summary>
	public int cost;
	public bool hasRecordedCost;

	public int GetCost(ItemID itemTypeId)
	{
		return cost;
	}

	public Flag GetStartFlag()
	{
		return start as Flag;
	}

	public Flag GetEndFlag()
	{
		return end as Flag;
	}

	public Building GetStartBuilding()
	{
		return start as Building;
	}

	public Building GetEndBuilding()
	{
		return end as Building;
	}

	public override string ToString()
	{
		return "{0} {1}: {2} -> {3}".FormatString(type, uid, start?.uid, end?.uid);
	}
}

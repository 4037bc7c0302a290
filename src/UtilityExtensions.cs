using System.Collections.Generic;

/// <summary>
/// What each utility is: its footprint.
/// </summary>
public static class UtilityExtensions
{
	/// <summary>
	/// A player's start marker stands on its layer and the one north of it.
	/// </summary>
	static readonly Dictionary<UtilityID, BuildingBase> infos = new Dictionary<UtilityID, BuildingBase>
	{
		{
			UtilityID.Scenario_Player_Start_Marker, new BuildingBase { baseOffsets =
			{
				new BuildingBaseOffset { coord = new FloorIntVector2(0, 0) },
				new BuildingBaseOffset { coord = new FloorIntVector2(0, 1) },
			} }
		},
	};

	public static BuildingBase ToInfo(this UtilityID utilityId)
	{
		return infos[utilityId];
	}
}

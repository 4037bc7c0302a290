using System.Collections.Generic;

/// <summary>
/// The game's data: what each kind of building, item, flora and tech is.
/// </summary>
public class Codex
{
	/// <summary>
	/// Buildings that mine deposits on the surface, and shaft mines that need none.
	/// </summary>
	public List<BuildingID> surfaceMinerBuildings = new List<BuildingID>();
	public List<BuildingID> shaftMinerBuildings = new List<BuildingID>();
	public CodexMarketInfo marketInfo = new CodexMarketInfo();

	/// <summary>
	/// The codex holds together: every market item has a price that is not negative.
	/// </summary>
	public bool Validate()
	{
		foreach (MarketItemInfo info in marketInfo.itemInfoDict.Values)
		{
			if (info.basePrice < 0f)
			{
				return false;
			}
		}
		return true;
	}
}

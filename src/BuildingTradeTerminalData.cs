using System.Collections.Generic;

public class BuildingTradeTerminalData
{
	public enum ShipState
	{
	}

	/// <summary>
	/// The market contract the terminal supplies with each item.
	/// </summary>
	public Dictionary<ItemID, MarketContract> engagedMarketContractDict = new Dictionary<ItemID, MarketContract>(ItemIDComparer.instance);

	public bool HasEngagedMarketContract(MarketContract marketContract, ItemID itemTypeId)
	{
		MarketContract engagedMarketContract;
		return engagedMarketContractDict.TryGetValue(itemTypeId, out engagedMarketContract) && engagedMarketContract == marketContract;
	}
}

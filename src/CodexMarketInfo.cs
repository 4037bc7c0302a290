using System.Collections.Generic;

/// <summary>
/// The items the market trades, each with its info.
/// </summary>
public class CodexMarketInfo
{
	public Dictionary<ItemID, MarketItemInfo> itemInfoDict = new Dictionary<ItemID, MarketItemInfo>(ItemIDComparer.instance);
}

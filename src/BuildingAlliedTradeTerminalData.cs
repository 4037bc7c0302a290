/*
 * Keeps a terminal's contribution rules and withdrawal orders, each an item type and an amount, in
 * the order they were added. Both Add methods refuse an amount of 0 or less by returning false
 * without storing anything; otherwise they append and return true.
 */
using System.Collections.Generic;

public class BuildingAlliedTradeTerminalData
{
	public enum ShipState
	{
	}

	public List<BuildingAlliedTradeTerminalContributionRule> contributionRules = new List<BuildingAlliedTradeTerminalContributionRule>();
	public List<BuildingAlliedTradeTerminalWithdrawalOrder> withdrawalOrders = new List<BuildingAlliedTradeTerminalWithdrawalOrder>();

	/// <summary>
	/// A rule of no items is refused.
	/// </summary>
	public bool AddContributionRule(BuildingAlliedTradeTerminalContributionRule.Type type, ItemID itemTypeId, int amount)
	{
		if (amount <= 0)
		{
			return false;
		}
		// A second rule for the same item is appended as a separate entry, not merged with the
		// first; withdrawal orders behave the same way.
		contributionRules.Add(new BuildingAlliedTradeTerminalContributionRule { itemTypeId = itemTypeId, amount = amount });
		return true;
	}

	/// <summary>
	/// An order of no items is refused.
	/// </summary>
	public bool AddWithdrawalOrder(BuildingAlliedTradeTerminalWithdrawalOrder.Type type, ItemID itemTypeId, int amount)
	{
		if (amount <= 0)
		{
			return false;
		}
		withdrawalOrders.Add(new BuildingAlliedTradeTerminalWithdrawalOrder { itemTypeId = itemTypeId, amount = amount });
		return true;
	}
}

/*
 * Keeps four item-type sets for a stop's transport rules, plus its outgoing connections.
 * AddTransportRule and RemoveTransportRule pick the set by rule type and raise
 * onTransportRulesUpdated after every call, even when nothing changed. The blacklist sets always
 * exist. The whitelists are created on their first entry, and null, not an empty set, marks that
 * no whitelist is in force.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One stop on a vehicle's route, with the rules for which items the vehicle takes there.
/// </summary>
public class VehicleStop
{
	public int uid;
	public Building building;
	public HashSet<ItemID> bannedFullItemTypeIds = new HashSet<ItemID>();
	public HashSet<ItemID> bannedExceptStorageItemTypeIds = new HashSet<ItemID>();
	/// <summary>
	/// Null while no whitelist rule is set: every item is allowed.
	/// </summary>
	public HashSet<ItemID> allowedFullItemTypeIds;
	public HashSet<ItemID> allowedOnlyStorageItemTypeIds;

	public event Action<VehicleStop> onTransportRulesUpdated;

	public void AddTransportRule(ItemID itemTypeId, TransportRuleType transportRuleType)
	{
		switch (transportRuleType)
		{
			case TransportRuleType.BLACKLIST_FULL:
				bannedFullItemTypeIds.Add(itemTypeId);
				break;
			case TransportRuleType.BLACKLIST_EXCEPTSTORAGE:
				bannedExceptStorageItemTypeIds.Add(itemTypeId);
				break;
			case TransportRuleType.WHITELIST_FULL:
				(allowedFullItemTypeIds ?? (allowedFullItemTypeIds = new HashSet<ItemID>())).Add(itemTypeId);
				break;
			case TransportRuleType.WHITELIST_ONLY_STORAGE:
				(allowedOnlyStorageItemTypeIds ?? (allowedOnlyStorageItemTypeIds = new HashSet<ItemID>())).Add(itemTypeId);
				break;
		}
		onTransportRulesUpdated?.Invoke(this);
	}

	/// <summary>
	/// A whitelist left empty is dropped: every item is allowed again.
	/// </summary>
	public void RemoveTransportRule(ItemID itemTypeId, TransportRuleType transportRuleType)
	{
		switch (transportRuleType)
		{
			case TransportRuleType.BLACKLIST_FULL:
				bannedFullItemTypeIds.Remove(itemTypeId);
				break;
			case TransportRuleType.BLACKLIST_EXCEPTSTORAGE:
				bannedExceptStorageItemTypeIds.Remove(itemTypeId);
				break;
			case TransportRuleType.WHITELIST_FULL:
				// Null is restored only when this removal empties the set; removing an absent item
				// leaves the set as it is.
				if (allowedFullItemTypeIds != null && allowedFullItemTypeIds.Remove(itemTypeId) && allowedFullItemTypeIds.Count == 0) allowedFullItemTypeIds = null;
				break;
			case TransportRuleType.WHITELIST_ONLY_STORAGE:
				if (allowedOnlyStorageItemTypeIds != null && allowedOnlyStorageItemTypeIds.Remove(itemTypeId) && allowedOnlyStorageItemTypeIds.Count == 0) allowedOnlyStorageItemTypeIds = null;
				break;
		}
		onTransportRulesUpdated?.Invoke(this);
	}


	/// <summary>
	/// Only ever appended to, so adding one connection twice lists it twice.
	/// </summary>
	public List<TransportConnection> outgoingTransportConnections = new List<TransportConnection>();

	public void AddTransportConnection(TransportConnection transportConnection)
	{
		outgoingTransportConnections.Add(transportConnection);
	}
}

using System;
using System.Collections.Generic;

/// <summary>
/// The market of a game: its items, and the contracts that players take on.
/// </summary>
public class MarketData
{
	public Dictionary<ItemID, MarketItemData> itemDict = new Dictionary<ItemID, MarketItemData>(ItemIDComparer.instance);
	public List<MarketContract> activeContracts = new List<MarketContract>();
	public List<MarketContract> finishedContracts = new List<MarketContract>();

	public event Action onContractsChanged;

	public bool RemoveFinishedContract(int contractUid)
	{
		if (finishedContracts.RemoveAll(contract => contract.uid == contractUid) == 0)
		{
			return false;
		}
		onContractsChanged?.Invoke();
		return true;
	}

	/// <summary>
	/// Active contracts past their expiration tick expire and move to the finished ones.
	/// </summary>
	public void CheckContracts()
	{
		int expiredCount = activeContracts.RemoveAll(contract =>
		{
			if (contract.expirationTick > Game.instance.gameTick)
			{
				return false;
			}
			contract.status = MarketContract.Status.EXPIRED;
			finishedContracts.Add(contract);
			return true;
		});
		if (expiredCount > 0)
		{
			onContractsChanged?.Invoke();
		}
	}
}

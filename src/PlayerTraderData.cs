using System.Collections.Generic;

/// <summary>
/// A player's standing with the market traders: reputation points, the level they reach, and the
/// commission the market takes at that level.
/// </summary>
public class PlayerTraderData
{
	public Player player;
	public TraderReputation traderReputation;
	public float currentAmount;

	List<TraderReputationLevelInfo> Levels => Game.instance.codex.traderReputationLevels;

	/// <summary>
	/// The share of a sale the market keeps at the current level.
	/// </summary>
	public float currentMarketCommissionPercent
	{
		get
		{
			TraderReputationLevelInfo current = Levels.Find(level => level.reputation == traderReputation);
			return current != null ? current.commissionPercent : 0f;
		}
	}

	public float GetCurrentAmount()
	{
		return currentAmount;
	}

	/// <summary>
	/// The level after the current one; null at the highest.
	/// </summary>
	public TraderReputationLevelInfo GetNextTraderReputationLevelInfo()
	{
		return Levels.Find(level => level.reputation > traderReputation);
	}

	/// <summary>
	/// The points between the current level and the next.
	/// </summary>
	public float GetCurrentTargetAmount()
	{
		TraderReputationLevelInfo next = GetNextTraderReputationLevelInfo();
		return next == null ? 0f : next.targetAmount - CurrentLevelAmount();
	}

	/// <summary>
	/// The points gained since the current level was reached.
	/// </summary>
	public float GetCurrentTargetProgressAmount()
	{
		return currentAmount - CurrentLevelAmount();
	}

	/// <summary>
	/// How far to the next level, from 0 to 1.
	/// </summary>
	public float GetProgressToNextAmount()
	{
		float target = GetCurrentTargetAmount();
		return target > 0f ? GetCurrentTargetProgressAmount() / target : 1f;
	}

	float CurrentLevelAmount()
	{
		TraderReputationLevelInfo current = Levels.Find(level => level.reputation == traderReputation);
		return current != null ? current.targetAmount : 0f;
	}

	/// <summary>
	/// Adds reputation points, reaching each level whose points are now held.
	/// </summary>
	public void AddReputation(float amount)
	{
		currentAmount += amount;
		TraderReputationLevelInfo next;
		bool isNewLevel = false;
		while ((next = GetNextTraderReputationLevelInfo()) != null && currentAmount >= next.targetAmount)
		{
			traderReputation = next.reputation;
			isNewLevel = true;
		}
		if (player != null && player.IsMe())
		{
			GameEventAggregator.Emit("meTraderAmountChanged");
			if (isNewLevel)
			{
				GameEventAggregator.Emit("meTraderReputationChanged");
			}
		}
	}
}

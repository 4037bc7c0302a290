using System.Collections.Generic;

/// <summary>
/// A task the market offers: what it costs while it runs, and what it pays; finished contracts
/// record who completed them.
/// </summary>
public class MarketContract
{
	public int uid;
	public Status status;
	public int expirationTick;
	public string title;
	public List<RunningCost> runningCosts = new List<RunningCost>();
	public float cashMoneyReward;
	public float reputationReward;
	/// <summary>
	/// The game id of the player who completed it; Player.NO_ONE for none.
	/// </summary>
	public byte completedPlayerId = Player.NO_ONE;

	public bool IsActive()
	{
		return status == Status.ACTIVE;
	}

	public bool IsFinished()
	{
		return status != Status.ACTIVE;
	}

	public enum Status
	{
		ACTIVE,
		EXPIRED,
		COMPLETE,
	}
}

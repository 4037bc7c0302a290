/*
 * Shows one market contract as a pooled row. Init stores the contract and turns off every
 * background and description group. It then turns on the pair that matches the contract's status,
 * fills the name and reward labels, and builds one pooled child row per running cost. Refresh
 * updates the days-left label for active contracts and refreshes each child row, so it depends on
 * Init having stored a contract. Deactivate clears the stored contract and returns the child rows
 * to the pool before the base deactivation runs.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using TMPro;

public class MarketPanelContractsRowUI : AssetPoolItem
{
	[Header("Backgrounds")]
	public GameObject activeBackgroundGrp;
	public GameObject fulfilledByMeBackgroundGrp;
	public GameObject fulfilledByOtherBackgroundGrp;
	public GameObject expiredBackgroundGrp;

	[Header("Active Description")]
	public GameObject activeDescriptionGrp;
	public TextMeshProUGUI timeLeftLbl;

	[Header("Expired Description")]
	public GameObject expiredDescriptionGrp;

	[Header("Completed Description")]
	public GameObject completedDescriptionGrp;
	public TextMeshProUGUI completedPlayerNameLbl;

	public TextMeshProUGUI nameLbl;
	public TextMeshProUGUI rewardReputationLbl;
	public TextMeshProUGUI rewardCashMoneyLbl;

	public Button removeBtn;

    /// <summary>
    /// Set by Init and cleared by Deactivate; Refresh and ClickRemove read it, so they need a row
    /// that has been initialised.
    /// </summary>
    private MarketContract marketContract;

    [Header("Content")]
    public Transform rowHolder;
	/// <summary>
	/// Child rows taken from the pool by DrawRows; they have to go back through ClearRows so the
	/// pool can hand them out again.
	/// </summary>
	private List<MarketPanelContractsRowRunningCostRowUI> rows = new List<MarketPanelContractsRowRunningCostRowUI>();

	public void Init(MarketContract marketContract)
	{
        this.marketContract = marketContract;

		// Every group is switched off first because a pooled row may still show the state of the
		// contract it displayed before.
		activeBackgroundGrp.SetActive(false);
		fulfilledByMeBackgroundGrp.SetActive(false);
		fulfilledByOtherBackgroundGrp.SetActive(false);
		expiredBackgroundGrp.SetActive(false);

		activeDescriptionGrp.SetActive(false);
		expiredDescriptionGrp.SetActive(false);
		completedDescriptionGrp.SetActive(false);

		// A status other than the three handled here leaves every background and description group
		// off.
		switch(marketContract.status)
		{
			case MarketContract.Status.ACTIVE:
				activeBackgroundGrp.SetActive(true);
				activeDescriptionGrp.SetActive(true);
				break;

			case MarketContract.Status.EXPIRED:
				expiredBackgroundGrp.SetActive(true);
				expiredDescriptionGrp.SetActive(true);
				break;

			case MarketContract.Status.COMPLETE:

				// The player lookup can return null; the name label is then emptied, and the
				// background falls to "other".
				Player completedPlayer = Game.instance.playerManager.GetPlayerByGameId(marketContract.completedPlayerId);
				if(completedPlayer != null)
				{
					completedPlayerNameLbl.text = completedPlayer.name;
				}
				else
				{
					completedPlayerNameLbl.text = "";
				}

				completedDescriptionGrp.SetActive(true);

				if(completedPlayer == Player.me)
				{
					fulfilledByMeBackgroundGrp.SetActive(true);
				}
				else
				{
					fulfilledByOtherBackgroundGrp.SetActive(true);
				}

				break;
		}

		nameLbl.text = marketContract.title;
		// Only active contracts show the title in white; expired and completed ones are greyed.
		nameLbl.color = marketContract.status == MarketContract.Status.ACTIVE ? Color.white : Color.grey;

		rewardReputationLbl.text = marketContract.reputationReward.ToString();
		rewardCashMoneyLbl.text = marketContract.cashMoneyReward.ToString();

		// The remove button appears only when IsFinished returns true for the contract.
		removeBtn.gameObject.SetActive(marketContract.IsFinished());

		DrawRows();
		Refresh();
	}

	public override void Deactivate()
	{
        marketContract = null;
		ClearRows();

		base.Deactivate();
	}

	private void ClearRows()
	{
		int count = rows.Count;
		// Counts down from the last index, returning each child row to the pool, then empties the
		// list once at the end.
		while(count-- > 0)
		{
			ResourceSingleton<AssetPoolManager>.Instance.ResetItem<MarketPanelContractsRowRunningCostRowUI>(rows[count]);
		}
		rows.Clear();
	}

	private void DrawRows()
	{
		ClearRows();

		foreach(RunningCost runningCost in marketContract.runningCosts)
		{
			MarketPanelContractsRowRunningCostRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<MarketPanelContractsRowRunningCostRowUI>();
			// Each child row is initialised with the contract and its running cost before it is
			// attached under rowHolder.
			row.Init(marketContract, runningCost);
			row.Activate(rowHolder);
			rows.Add(row);
		}
	}

	public void Refresh()
	{
		if(marketContract.status == MarketContract.Status.ACTIVE)
		{
			// Ticks left until expiry are converted to game days and shown with at most one
			// decimal, so 2.46 shows as 2.5 and 3.0 as 3.
			timeLeftLbl.text = (marketContract.expirationTick - Game.instance.gameTick).ToGameDays().ToString("0.#");
		}

		int count = rows.Count;
		while(count-- > 0)
		{
			rows[count].Refresh();
		}
	}

	public void ClickRemove()
	{
		// Removal is sent as a user command for Player.me carrying the contract uid, rather than
		// changing the market data directly.
		Game.instance.RecordUserCommand(new RemoveFinishedMarketContractUserCommand(marketContract.uid), Player.me);
	}
}

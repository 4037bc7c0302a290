/*
 * Pooled row showing one running cost inside a market contract row: icon, current and target
 * amounts, and an average item rate for active contracts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MarketPanelContractsRowRunningCostRowUI : AssetPoolItem {
	public Image iconImg;
	public GameObject rateGrp;
	public TextMeshProUGUI currentAmountLbl;
	public TextMeshProUGUI targetAmountLbl;
	public TextMeshProUGUI avgItemRateLbl;
	MarketContract marketContract;
	RunningCost runningCost;

	public void Init (MarketContract marketContract, RunningCost runningCost) {
		this.marketContract = marketContract;
		this.runningCost = runningCost;

		// Rate visibility is set once per Init; Refresh only updates the rate text.
		rateGrp.SetActive (marketContract.IsActive ());

		iconImg.sprite = IconManager.instance.GetSpriteIcon (runningCost.cost.itemTypeId);
		Refresh ();
	}

	public override void Activate () {
		base.Activate ();
	}

	public override void Deactivate () {
		marketContract = null;
		runningCost = null;
		base.Deactivate ();
	}

	public void Refresh () {
		currentAmountLbl.text = runningCost.currentAmount.ToString ();
		targetAmountLbl.text = runningCost.cost.quantity.ToString ();

		// Inactive contracts leave the rate label untouched. The formula is the same as in the
		// select panel row: ticks left per needed item, in seconds.
		if (marketContract.IsActive ()) {
			float avgItemRate = (float)(marketContract.expirationTick - Game.instance.gameTick) / (float)runningCost.amountNeeded / GameTimeExtensions.TICKS_PER_SECOND;
			avgItemRateLbl.text = avgItemRate.ToGameDayRateFromSeconds ().ToString ("0.0");
		}
	}
}

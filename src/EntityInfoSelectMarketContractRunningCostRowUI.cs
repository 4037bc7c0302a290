/*
 * Pooled row showing one running cost of a market contract for a trade terminal: item icon,
 * current amount, target quantity and an average rate. Init stores the panel, contract and cost
 * that Refresh reads, so Init must run first. Clicking select hands the row back to the side
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EntityInfoSelectMarketContractRunningCostRowUI : AssetPoolItem {
	public Image iconImg;
	public TextMeshProUGUI currentAmountLbl;
	public TextMeshProUGUI targetAmountLbl;
	public TextMeshProUGUI avgItemRateLbl;
	public Button selectBtn;
	public MarketContract marketContract;
	public RunningCost runningCost;
	EntityInfoSelectMarketContractSidePanelUI sidePanelUI;

	public void Init (EntityInfoSelectMarketContractSidePanelUI sidePanelUI, Building tradeTerminal, MarketContract marketContract, RunningCost runningCost) {
		this.sidePanelUI = sidePanelUI;
		this.marketContract = marketContract;
		this.runningCost = runningCost;

		iconImg.sprite = IconManager.instance.GetSpriteIcon (runningCost.cost.itemTypeId);
		// Select is hidden once the terminal has engaged this contract for this item type.
		selectBtn.gameObject.SetActive (!tradeTerminal.tradeTerminalData.HasEngagedMarketContract(marketContract, runningCost.cost.itemTypeId));
		Refresh ();
	}

	public override void Deactivate () {
		marketContract = null;
		runningCost = null;
		sidePanelUI = null;
		base.Deactivate ();
	}

	public void Refresh () {
		currentAmountLbl.text = runningCost.currentAmount.ToString ();
		targetAmountLbl.text = runningCost.cost.quantity.ToString ();
		// Ticks left before expiry, divided by the amount still needed, then converted to seconds;
		// 600 ticks left and 20 needed give 30 ticks per item before the seconds step.
		float avgItemRate = (float)(marketContract.expirationTick - Game.instance.gameTick) / (float)runningCost.amountNeeded / GameTimeExtensions.TICKS_PER_SECOND;
		avgItemRateLbl.text = avgItemRate.ToGameDayRateFromSeconds ().ToString ("0.0");
	}

	public void ClickSelect () {
		sidePanelUI.OnRowClicked (this);
	}
}

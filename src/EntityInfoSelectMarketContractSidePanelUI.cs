/// <summary>
/// Side panel of the entity info panel that lists the market contracts a trade terminal can take;
/// a running-cost row tells it when it is chosen, and the terminal engages that contract for the
/// row's item.
/// </summary>
public class EntityInfoSelectMarketContractSidePanelUI : BaseMonoBehaviour
{
	[System.NonSerialized]
	public EntityInfoSelectMarketContractRunningCostRowUI selectedRowUI;

	//---------------------------------------------------------------------------------------------------
	public void OnRowClicked(EntityInfoSelectMarketContractRunningCostRowUI rowUI)
	{
		selectedRowUI = rowUI;
		((Building)GameUI.instance.entityInfoPanel2UI.entity).tradeTerminalData.engagedMarketContractDict[rowUI.runningCost.cost.itemTypeId] = rowUI.marketContract;
	}
}

/// <summary>
/// Side panel of the entity info panel that lists the market contracts a trade terminal can take;
/// a running-cost row tells it when it is chosen.
/// </summary>
public class EntityInfoSelectMarketContractSidePanelUI : BaseMonoBehaviour
{
	public EntityInfoSelectMarketContractRunningCostRowUI selectedRowUI;

	//---------------------------------------------------------------------------------------------------
	public void OnRowClicked(EntityInfoSelectMarketContractRunningCostRowUI rowUI)
	{
		selectedRowUI = rowUI;
	}
}

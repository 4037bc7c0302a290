using TMPro;

/// <summary>
/// A row of a tooltip section that shows a building's status.
/// </summary>
public class TooltipExtraBuildingStatusUI : BaseMonoBehaviour
{
	public TextMeshProUGUI statusLbl;

	Building building;

	//---------------------------------------------------------------------------------------------------
	public void Init(Building building)
	{
		this.building = building;
		Refresh();
	}

	//---------------------------------------------------------------------------------------------------
	public void Refresh()
	{
		statusLbl.text = building.GetStatus();
	}
}

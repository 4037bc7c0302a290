using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extra tooltip section that forwards Init and Refresh to each of its status rows.
/// </summary>
public class TooltipExtraBuildingMilitaryUI : TooltipExtraUI
{
	public List<TooltipExtraBuildingStatusUI> activeRowItems = new List<TooltipExtraBuildingStatusUI>();

	private Building building;

	public void Init(Building building)
	{
		this.building = building;
		for (int i = 0; i < activeRowItems.Count; i++)
		{
			activeRowItems[i].Init(building);
		}
		// For a TEMPORARY building the parent object is hidden, not this object, which hides the
		// whole parent section; any other building shows it again.
		if (building.state == Building.State.TEMPORARY)
		{
			base.transform.parent.gameObject.SetActive(value: false);
		}
		else
		{
			base.transform.parent.gameObject.SetActive(value: true);
			base.gameObject.SetActive(value: true);
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Building_onUpgraded(int level)
	{
	}

	public override void Refresh()
	{
		for (int i = 0; i < activeRowItems.Count; i++)
		{
			activeRowItems[i].Refresh();
		}
	}
}

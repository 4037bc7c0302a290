/*
 * A pooled row that shows one building's name and parsed description. Init stores the building and
 * fills both labels, and Deactivate drops the reference before the row returns to the pool.
 */
using UnityEngine;
using TMPro;

public class AgeOverviewBuildingsRowUI : AssetPoolItem
{
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI descriptionLbl;

	
	BuildingInfo buildingInfo;
	

	public void Init (BuildingInfo buildingInfo)
	{
		this.buildingInfo = buildingInfo;
		CustomRefresh ();
	}

	public override void Deactivate ()
	{
		buildingInfo = null;
		base.Deactivate ();
	}

	void CustomRefresh ()
	{
		titleLbl.text = buildingInfo.GetName ();
		descriptionLbl.text = buildingInfo.GetDescription ().ParseGameText ();
	}
}

/*
 * A pooled row describing one item arrival. It shows the item icon, the source and destination
 * building names, how many game days ago the item arrived, and the journey time factor as a
 * percentage with a three-level status. Init stores the record and fills everything. Deactivate
 * clears the record, the selection highlight and every onClick subscriber before pooling, so a
 * reused row carries no old listeners. ChangedSelected only toggles the highlight, and Click
 * passes the row itself to its subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class ColonyStatsPanelProductionItemJourneyTimeRowUI : AssetPoolItem
{
	public GameObject selectedGrp;

	public Image iconImg;
	public TextMeshProUGUI sourceLbl;
	public TextMeshProUGUI destinationLbl;
	public TextMeshProUGUI whenLbl;
	public TextMeshProUGUI timeFactorLbl;

	public GameObject onTimeGrp;
	public GameObject warningTimeGrp;
	public GameObject alertTimeGrp;

	public event Action<ColonyStatsPanelProductionItemJourneyTimeRowUI> onClick;

	public BuildingItemArrivalRecord itemArrivalRecord {
		get;
		private set;
	}

	public void Init (BuildingItemArrivalRecord itemArrivalRecord)
	{
		this.itemArrivalRecord = itemArrivalRecord;
		Refresh ();
	}

	public override void Deactivate ()
	{
		itemArrivalRecord = null;
		selectedGrp.SetActive (false);
		onClick = null;
		base.Deactivate ();
	}

	void Refresh ()
	{
		iconImg.sprite = IconManager.instance.GetSpriteIcon (itemArrivalRecord.itemTypeId);
		var sourceBuilding = Game.instance.GetEntityByUId<Building> (itemArrivalRecord.sourceBuildingUId);
		// Buildings are looked up by uid at refresh time. A uid that no longer resolves to a
		// Building shows the translated unknown-building text.
		sourceLbl.text = sourceBuilding != null ? sourceBuilding.GetShortName () : LocalizationManager.GetTranslation ("ItemDetails_UnknownBuilding");
		var destinationBuilding = Game.instance.GetEntityByUId<Building> (itemArrivalRecord.destinationBuildingUId);
		destinationLbl.text = destinationBuilding != null ? destinationBuilding.GetShortName () : LocalizationManager.GetTranslation ("ItemDetails_UnknownBuilding");
		// Elapsed ticks are converted to game days and floored, so an arrival less than one day
		// ago shows 0.
		whenLbl.text = ReusableData.FormatString (LocalizationManager.GetTranslation ("DaysAgoAlt"), Mathf.FloorToInt ((Game.instance.gameTick - itemArrivalRecord.arrivalTick).ToGameDays ()));
		// Shown as a whole percentage; a factor of 0.8 shows 80 and 1.256 shows 126.
		timeFactorLbl.text = Mathf.RoundToInt (itemArrivalRecord.journeyTimeFactor * 100).ToString ();
		warningTimeGrp.gameObject.SetActive (false);
		alertTimeGrp.gameObject.SetActive (false);
		// Above 1 is alert, above 0.75 up to 1 is warning, and anything else is on time. A factor
		// of exactly 0.75 counts as on time, and exactly 1.0 as warning.
		if (itemArrivalRecord.journeyTimeFactor > 1f) {
			onTimeGrp.SetActive (false);
			warningTimeGrp.SetActive (false);
			alertTimeGrp.SetActive (true);
		} else if (itemArrivalRecord.journeyTimeFactor > 0.75f) {
			onTimeGrp.SetActive (false);
			warningTimeGrp.SetActive (true);
			alertTimeGrp.SetActive (false);
		} else {
			onTimeGrp.SetActive (true);
			warningTimeGrp.SetActive (false);
			alertTimeGrp.SetActive (false);
		}
	}

	public void ChangedSelected (bool isOn)
	{
		selectedGrp.SetActive (isOn);
	}

	public void Click ()
	{
		// With no subscribers the event is null, so the check avoids a null invocation.
		if (onClick != null) {
			onClick (this);
		}
	}
}

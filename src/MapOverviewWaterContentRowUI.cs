/*
 * Pooled list row for one water content kind in the map overview: icon, name, a count and a toggle
 * that turns its map markers on or off. The toggle listener is attached once in Awake, and it
 * forwards changes to the owning sub-panel only while the row is active. Refresh picks what to
 * count by mode and kind.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapOverviewWaterContentRowUI : AssetPoolItem {
	public Image iconImg;
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI infiniteAmountLbl;
	public TextMeshProUGUI depositAmountLbl;
	public Toggle indicatorTgl;
	MapOverviewPanelWaterContentsSubPanelUI parentPanelUI;
	WaterContentID waterContentId;

	public void Init (MapOverviewPanelWaterContentsSubPanelUI parentPanelUI, WaterContentID waterContentId, bool isIndicatorsOn) {
		this.parentPanelUI = parentPanelUI;
		this.waterContentId = waterContentId;

		titleLbl.text = waterContentId.ToName ();
		iconImg.sprite = IconManager.instance.GetSpriteIcon (waterContentId);
		// Set before the object is activated; a change raised here is only forwarded if the row is
		// already active.
		indicatorTgl.isOn = isIndicatorsOn;

		gameObject.SetActive (true);

		Refresh ();
	}

	void Awake () {
		indicatorTgl.onValueChanged.AddListener (OnClickIndicatorToggled);
	}

	public override void Activate () {
		base.Activate ();
	}

	public override void Deactivate () {
		parentPanelUI = null;
		base.Deactivate ();
	}

	public void Refresh () {
		// The scenario editor counts all groups of this type and its ungrouped spots, forcing group
		// processing first so the count is current.
		if (CoreManager.instance.mode == CoreManager.Mode.SCENARIO_EDITOR) {
			Game.instance.ForceProcessWaterContentGroups ();

			int count = 0;
			foreach (WaterContentGroup waterContentGroup in Game.instance.waterContentGroups) {
				if (waterContentGroup.waterContentTypeId == waterContentId) {
					count++;
				}
			}
			// Kinds that form no groups count each spot.
			count += Game.instance.GetAllWaterContents ().FindAll (waterContent => waterContent.typeId == waterContentId && waterContent.groupId == -1).Count;

			infiniteAmountLbl.text = count.ToString ();
		} else {
			if (waterContentId != WaterContentID._HIDDEN) {
				// Rock fish and lobster are counted by seen groups, other kinds by seen spots; the
				// indexer needs an entry for the kind.
				if (waterContentId == WaterContentID.ROCK_FISH || waterContentId == WaterContentID.LOBSTER) {
					infiniteAmountLbl.text = Player.me.visibleWaterContentGroupIdDict [waterContentId].Count.ToString ();
				} else {
					infiniteAmountLbl.text = Player.me.visibleWaterContentUIdDict [waterContentId].Count.ToString ();
				}
			} else {
				// _HIDDEN shows what this player has not yet seen: unseen spots of kinds other
				// than rock fish and lobster, plus unseen groups. Example: 10 such spots with 4
				// seen and 5 groups with 2 seen give 6 + 3 = 9.
				int visibleSpotCount = 0;
				foreach (KeyValuePair<WaterContentID, HashSet<int>> kvp in Player.me.visibleWaterContentUIdDict) {
					if (kvp.Key != WaterContentID.ROCK_FISH && kvp.Key != WaterContentID.LOBSTER) {
						visibleSpotCount += kvp.Value.Count;
					}
				}

				int count = 0;
				foreach (WaterContent waterContent in Game.instance.GetAllWaterContents()) {
					if (waterContent.typeId != WaterContentID.ROCK_FISH && waterContent.typeId != WaterContentID.LOBSTER) {
						count++;
					}
				}

				int fishingSpotResult = count - visibleSpotCount;

				int visibleGroupCount = 0;
				foreach (KeyValuePair<WaterContentID, HashSet<int>> kvp in Player.me.visibleWaterContentGroupIdDict) {
					visibleGroupCount += kvp.Value.Count;
				}
				fishingSpotResult += Game.instance.waterContentGroupDict.Count - visibleGroupCount;
				infiniteAmountLbl.text = fishingSpotResult.ToString ();
			}
		}
	}

	public void OnClickIndicatorToggled (bool isOn) {
		// Skips changes while the row is inactive, such as the unexplored row outside CORE mode.
		if (gameObject.activeSelf) {
			parentPanelUI.OnIndicatorToggled (waterContentId, isOn);
		}
	}
}

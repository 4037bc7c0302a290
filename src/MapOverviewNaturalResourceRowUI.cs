/*
 * Displays one row of the natural-resources list: icon, name, a count of infinite mines, a deposit
 * total, and a toggle that reports indicator visibility for its resource type to the parent
 * sub-panel. Refresh counts across the whole game in the scenario editor and from the local
 * player's visible sets otherwise. In player mode the _HIDDEN row instead counts every mine and
 * group the player has not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapOverviewNaturalResourceRowUI : AssetPoolItem {
    public Image iconImg;
    public TextMeshProUGUI titleLbl;
    public TextMeshProUGUI infiniteAmountLbl;
    public TextMeshProUGUI depositAmountLbl;
    public Toggle indicatorTgl;

    /// <summary>
    /// Set in Init and cleared in Deactivate.
    /// </summary>
    private MapOverviewPanelNaturalResourcesSubPanelUI parentPanelUI;
    private NaturalResourceID naturalResourceTypeId;

    public void Init(MapOverviewPanelNaturalResourcesSubPanelUI parentPanelUI, NaturalResourceID naturalResourceTypeId, bool isIndicatorsOn) {
        this.parentPanelUI = parentPanelUI;
        this.naturalResourceTypeId = naturalResourceTypeId;

        titleLbl.text = naturalResourceTypeId.ToName();

        iconImg.sprite = IconManager.instance.GetSpriteIcon(naturalResourceTypeId);

        // isOn is set before the row is activated. If the row is still inactive, the
        // onValueChanged this may raise stops in OnClickIndicatorToggled and does not reach the
        // parent.
        indicatorTgl.isOn = isIndicatorsOn;

        gameObject.SetActive(true);

        Refresh();
    }

    void Awake() {
        // Registered once per object in Awake, so reusing the pooled row through Init does not add
        // further listeners.
        indicatorTgl.onValueChanged.AddListener(OnClickIndicatorToggled);
    }

    public override void Activate() {
        base.Activate();
    }

    public override void Deactivate() {
        parentPanelUI = null;
        base.Deactivate();
    }

    public void Refresh() {
        if (CoreManager.instance.mode == CoreManager.Mode.SCENARIO_EDITOR) {

            // Groups are reprocessed first, so the group counts below read the state that call
            // leaves behind.
            Game.instance.ForceProcessNaturalGroups();

            int count = Game.instance.mountainNaturalResourceMines.Count(delegate (MountainNaturalResourceMine mine) {
                return mine.naturalResourceTypeId == naturalResourceTypeId;
            });
            infiniteAmountLbl.text = count.ToString();

            // Adds every deposit amount in every group of this type. For example, groups holding
            // 30 and 20+10 give 60.
            int totalDeposits = 0;
            foreach (NaturalResourceGroup group in Game.instance.naturalResourceGroups.FindAll(delegate (NaturalResourceGroup natResGrp) {
                return natResGrp.naturalResourceTypeId == naturalResourceTypeId;
            })) {
                foreach(NaturalResource natRes in group.naturalResources) {
                    totalDeposits += natRes.amount;
                }
            }
            depositAmountLbl.text = totalDeposits.ToString();
        }
        else {
            if (naturalResourceTypeId != NaturalResourceID._HIDDEN) {
                // Indexers throw if the player's dictionaries have no entry for this type, so both
                // must contain every non-hidden type that gets a row.
                infiniteAmountLbl.text = Player.me.visibleMountainNaturalResourceMineUIdDict[naturalResourceTypeId].Count.ToString();
                depositAmountLbl.text = Player.me.visibleNaturalResourceCount[naturalResourceTypeId].ToString();
            }
            else {
                // Unseen count is all mines minus visible mine ids across every type, plus all
                // groups minus visible group ids. For example, 10 mines with 4 visible and 8
                // groups with 5 visible give 6 + 3 = 9. The deposit label is not updated for this
                // row.
                int natResMineCount = 0;
                foreach (KeyValuePair<NaturalResourceID, HashSet<int>> kvp in Player.me.visibleMountainNaturalResourceMineUIdDict) {
                    natResMineCount += kvp.Value.Count;
                }

                int count = Game.instance.mountainNaturalResourceMines.Count - natResMineCount;

                int natResGroupCount = 0;
                foreach (KeyValuePair<NaturalResourceID, HashSet<int>> kvp in Player.me.visibleNaturalResourceGroupIdDict) {
                    natResGroupCount += kvp.Value.Count;
                }

                count += (Game.instance.naturalResourceGroupDict.Count - natResGroupCount);

                infiniteAmountLbl.text = count.ToString();
            }
        }        
    }

    /// <summary>
    /// Forwards only while the row itself is active.
    /// </summary>
    public void OnClickIndicatorToggled(bool isOn) {
        if(gameObject.activeSelf)
            parentPanelUI.OnIndicatorToggled(naturalResourceTypeId, isOn);
    }      
}

/*
 * One stop in a boat's or train's route list. It shows a letter, the building name, a progress
 * bar, the docked or queue status at the current stop, the journey time to the next stop, and an
 * item-rules panel built from the stop's blacklists and whitelists. Init takes either vehicle,
 * with the other null, stores the row's position and draws everything. Activate subscribes to the
 * stop's rule updates and the vehicle's docking changes, and Deactivate undoes this and returns
 * the pooled rule rows. SetModifying swaps the journey and status display for move and remove
 * controls, and each click handler changes the route and then asks the entity info panel to redraw
 * the stop list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using System.Collections.Generic;

public class EntityTransportVehicleStopsRowUI : AssetPoolItem {
	[Header("Main")]
    public CanvasGroup canvasGrp;
    public TextMeshProUGUI letterLbl;
    public TextMeshProUGUI mainLbl;

    public GameObject progressBarNormalGrp;
    public GameObject progressBarEndGrp;

    public GameObject currentIndicatorGrp;
    public Image currentStopProgressImg;
    public Image currentJourneyProgressImg;

    [Header("Summary")]
    public GameObject summaryGrp;
    public GridLayoutGroup itemRulesGridLayoutGrp;
    public Button itemRulesBtn;
    public GameObject summaryFlxGrp;
    public GameObject moveGrp;
    public Button moveUpBtn;
    public Button moveDownBtn;
    public Button removeBtn;

    [Header("Status")]
    public GameObject stopStatusGrp;
    public TextMeshProUGUI stopStatusLbl;

    [Header("Item Rules")]
    public GameObject itemRulesGrp;
    public TextMeshProUGUI itemRulesMessageLbl;
    public EntityTransportConnectionRuleRowUI defaultAllItemsRowUI;
    public GameObject defaultAllItemsGrp;
    public Transform itemRulesRowHolder;
    public Button addItemRuleBtn;

    [Header("Journey")]
    public GameObject journeyTimeGrp;
    public TextMeshProUGUI journeyTimeLbl;

    /// <summary>
    /// Either the boat or the train may be null; each vehicle-specific branch checks them
    /// separately, so one row type serves both.
    /// </summary>
    private TransportBoat boat;
    private Train train;
    private VehicleStop vehicleStop;
    /// <summary>
    /// Position of this stop in the list and the number of stops, used for the letter and to choose
    /// which move buttons appear.
    /// </summary>
    int index, total;
    /// <summary>
    /// A ghost-first row is drawn at alpha 0.3, hides its summary and never shows the current-stop
    /// indicator or journey time.
    /// </summary>
    bool isLast, isGhostFirst;
    /// <summary>
    /// Pooled rule icons currently placed under itemRulesRowHolder, returned by ClearItemRules.
    /// </summary>
    List <EntityTransportConnectionRuleRowUI> itemRuleRows = new List<EntityTransportConnectionRuleRowUI>();
    /// <summary>
    /// Alphabetical item types minus those that already have a rule, rebuilt by DrawItemRules
    /// whenever rules exist.
    /// </summary>
    List<ItemID> availableItemTypeIds = new List<ItemID>();
    List<TransportConnectionRule> rules = new List<TransportConnectionRule>();

    /// <summary>
    /// Index 2 shows "C"; an index of 26 or more leaves the letter label's text unchanged.
    /// </summary>
    static List<string> letterLabels = new List<string>{
        "a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t","u","v","w","x","y","z"
    };

    //========================================================

    public void Init(TransportBoat boat, Train train, VehicleStop vehicleStop, int index, int total, bool isLast, bool isGhostFirst){
        this.boat = boat;
        this.train = train;
        this.vehicleStop = vehicleStop;
        this.index = index;
        this.total = total;
        this.isLast = isLast;
        this.isGhostFirst = isGhostFirst;

        if (vehicleStop.outgoingTransportConnections.Count > 0){
            vehicleStop.outgoingTransportConnections[0].GetCost(ItemID._NONE);
        }

        mainLbl.text = vehicleStop.building.GetName();
        if (index < letterLabels.Count){
            letterLbl.text = letterLabels[index].ToUpper();
        }

        // Normally exactly one bar shows. A ghost-first row in a one-stop list shows both bars,
        // e.g. total 1 with isGhostFirst true sets both to active.
        progressBarNormalGrp.SetActive(!isGhostFirst || total == 1);
        progressBarEndGrp.SetActive(isGhostFirst);
        summaryGrp.gameObject.SetActive(!isGhostFirst);
        // Status starts hidden; Refresh shows it again only for the current stop.
        stopStatusGrp.SetActive(false);

        DrawItemRules();
        RefreshJourneyTimes();

        canvasGrp.alpha = isGhostFirst ? 0.3f : 1f;
        // RefreshModifying runs after RefreshSummary and sets the same move and remove buttons
        // again, so its modify-mode rules decide their final visibility.
        Refresh();
        RefreshSummary();
        RefreshModifying();
    }

    //========================================================

    public override void Activate(){
        // Dereferences vehicleStop, so Init must run before Activate.
        vehicleStop.onTransportRulesUpdated += VehicleStop_onTransportRulesUpdated;
        if (boat != null){
            boat.onDockedStateChanged += Boat_onDockedStateChanged;
        }
        if (train != null){
            train.onDockedStateChanged += Train_onDockedStateChanged;
        }
        base.Activate();
    }

    //========================================================

    private void Boat_onDockedStateChanged(Building arg1, bool arg2) {
        RefreshJourneyTimes();
    }

    private void Train_onDockedStateChanged(Building arg1, bool arg2) {
        RefreshJourneyTimes();
    }

    private void VehicleStop_onTransportRulesUpdated(VehicleStop obj) {
        DrawItemRules();
    }

    //========================================================

    public override void Deactivate(){

        // Rule rows are returned to the pool before the stop reference is cleared.
        ClearItemRules();

        // Hides the default row's tooltip; its OnPointerExit does not read the event data.
        defaultAllItemsRowUI.OnPointerExit(null);

        // Handlers are removed while the references are still set; the fields are cleared only
        // afterwards.
        vehicleStop.onTransportRulesUpdated -= VehicleStop_onTransportRulesUpdated;
        if (boat != null){
            boat.onDockedStateChanged -= Boat_onDockedStateChanged;
        }
        if (train != null){
            train.onDockedStateChanged -= Train_onDockedStateChanged;
        }
        boat = null;
        train = null;
        vehicleStop = null;
        base.Deactivate();
    }

    //========================================================

    bool isModifying;

    public void SetModifying(bool isOn){
        isModifying = isOn;
        RefreshModifying();
        RefreshJourneyTimes();
    }

    //========================================================

    private void RefreshModifying(){
        // Moving needs at least three stops. For example, with total 3, index 0 shows only Down,
        // index 2 shows only Up, and with total 2 neither button shows.
        moveUpBtn.gameObject.SetActive(isModifying && index > 0 && total > 2);
        moveDownBtn.gameObject.SetActive(isModifying && index < total - 1 && total > 2);
        removeBtn.gameObject.SetActive(isModifying);
        moveGrp.SetActive(isModifying);
        summaryFlxGrp.SetActive(isModifying);
        if (isModifying){
            // While modifying, rule icons sit in a fixed four-column grid; otherwise the grid is
            // flexible.
            itemRulesGridLayoutGrp.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            itemRulesGridLayoutGrp.constraintCount = 4;
        } else {
            itemRulesGridLayoutGrp.constraint = GridLayoutGroup.Constraint.Flexible;
        }
        // The indicator is hidden here, and Refresh returns early while modifying, so it stays
        // hidden until modify mode ends and Refresh runs.
        if (isModifying){
            currentIndicatorGrp.SetActive(false);
        }
    }

    //========================================================

    private void OnMoveUp(){
        // The first stop cannot move up; -1 and 1 are the offsets passed to the vehicle's
        // MoveModifyingVehicleStop.
        if (index != 0){
            if (boat != null){
                boat.MoveModifyingVehicleStop(vehicleStop, -1);
            }
            if (train != null){
                train.MoveModifyingVehicleStop(vehicleStop, -1);
            }
        }
    }

    //========================================================

    private void OnMoveDown(){
        if (!isLast){
            if (boat != null){
                boat.MoveModifyingVehicleStop(vehicleStop, 1);
            }
            if (train != null){
                train.MoveModifyingVehicleStop(vehicleStop, 1);
            }
        }
    }

    //========================================================

    private void OnRemoveVehicleStop(){
        if (boat != null){
            boat.RemoveModifyingVehicleStop(vehicleStop);
        }
        if (train != null){
            train.RemoveModifyingVehicleStop(vehicleStop);
        }
    }

    //========================================================

    private void RefreshSummary(){
        // Visibility for the non-modifying summary, which Init then overrides through
        // RefreshModifying.
        moveUpBtn.gameObject.SetActive(!isGhostFirst && total > 1 && index != 0);
        moveDownBtn.gameObject.SetActive(!isGhostFirst && total > 1 && !isLast);
        removeBtn.gameObject.SetActive(!isGhostFirst);
    }

    //========================================================

    public void ToggleItemRules(bool isOn){
        // Rules are redrawn before the panel opens, so it shows the stop's current lists; the
        // summary and rules panels are never shown together.
        if (isOn) DrawItemRules();
        itemRulesGrp.SetActive(isOn);
        summaryGrp.SetActive(!isOn);
    }

    //========================================================

    private void ClearItemRules(){
        for (int i=itemRuleRows.Count-1;i>=0;i--){
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(itemRuleRows[i]);
        }
        itemRuleRows.Clear();
    }

    //========================================================

    private void DrawItemRules(){
        // Rebuilt from scratch in the order full blacklist, except-storage blacklist, full
        // whitelist, storage-only whitelist. Both whitelists may be null, while both blacklists
        // are iterated without a check.
        ClearItemRules();
        rules.Clear();

        foreach (var item in vehicleStop.bannedFullItemTypeIds){
            rules.Add(new TransportConnectionRule{
                type = TransportRuleType.BLACKLIST_FULL,
                itemTypeId = item
            });
        }
        foreach (var item in vehicleStop.bannedExceptStorageItemTypeIds){
            rules.Add(new TransportConnectionRule{
                type = TransportRuleType.BLACKLIST_EXCEPTSTORAGE,
                itemTypeId = item
            });
        }
        if (vehicleStop.allowedFullItemTypeIds != null){
            foreach (var item in vehicleStop.allowedFullItemTypeIds){
                rules.Add(new TransportConnectionRule{
                    type = TransportRuleType.WHITELIST_FULL,
                    itemTypeId = item
                });
            }
        }
        if (vehicleStop.allowedOnlyStorageItemTypeIds != null){
            foreach (var item in vehicleStop.allowedOnlyStorageItemTypeIds){
                rules.Add(new TransportConnectionRule{
                    type = TransportRuleType.WHITELIST_ONLY_STORAGE,
                    itemTypeId = item
                });
            }
        }

        int count = rules.Count;
        // With no rules at all, only the default all-items row is shown.
        if (count == 0){
            defaultAllItemsGrp.SetActive(true);
        } else {
            defaultAllItemsGrp.SetActive(false);
            // A fresh copy of the alphabetical list; List.Remove takes out one matching entry per
            // rule, so an item type with two rules is removed twice.
            availableItemTypeIds = new List<ItemID>(Game.instance.codex.GetAlphabeticalItemTypes());
            for (int i = 0; i < count; i++){
                EntityTransportConnectionRuleRowUI instance = ResourceSingleton<AssetPoolManager>.Instance.Get<EntityTransportConnectionRuleRowUI>();
                instance.Init(rules[i]);
                instance.Activate(itemRulesRowHolder, true);
                itemRuleRows.Add(instance);
                availableItemTypeIds.Remove(rules[i].itemTypeId);
            }
            // Keeps the add button after the newly added rule icons.
            addItemRuleBtn.transform.SetAsLastSibling();
        }
    }

    //========================================================

    private void RefreshJourneyTimes(){
        // Hidden while modifying or for the ghost first row. With no outgoing connection the label
        // keeps its previous text.
        journeyTimeGrp.SetActive(!isModifying && !isGhostFirst);
        if (vehicleStop.outgoingTransportConnections.Count > 0){
            TransportConnection connection = vehicleStop.outgoingTransportConnections[0];
            int cost = vehicleStop.outgoingTransportConnections[0].GetCost(ItemID._ALL_ITEMS);
            // Shows "?" unless a positive cost has been recorded; a cost of 0 also gives "?".
            if (cost > 0 && connection.hasRecordedCost){
                journeyTimeLbl.text = cost.FormatGameTimeWordy("");
            } else {
                journeyTimeLbl.text = "?";
            }
        }
    }

    //========================================================

    public void Refresh(){
        // Status is hidden on every call and shown again only for the current stop, when it is
        // docked or queueing.
        stopStatusGrp.SetActive(false);
        if (isModifying) return;
        if (boat != null){
            // Every row receives the boat's progress; the current-stop indicator decides whether
            // it is visible.
            currentStopProgressImg.fillAmount = boat.GetProgress();
            // Stops are matched by uid, and the ghost first row never counts as current.
            if (boat.currentVehicleStop != null && boat.currentVehicleStop.uid == vehicleStop.uid && !isGhostFirst){
                currentIndicatorGrp.SetActive(true);
                if (boat.IsDocked()){
                    int willArrive = 0;
                    int willStay = 0;

                    Building port = boat.dockedPort;
                    List<Item> itemList = ReusableData.GetItemList();
                    boat.storageData.GetAllStoredItems(itemList);
                    int count = itemList.Count;
                    // Counts items whose next connection ends at the docked port, e.g. 4 stored
                    // items with 3 bound here gives willArrive 3, while willStay comes from the
                    // destined count.
                    while(count-- > 0){
                        if (itemList[count].nextTransportConnection != null && itemList[count].nextTransportConnection.GetEndBuilding() == port){
                            willArrive++;
                        }
                    }
                    ReusableData.Release(itemList);
                    willStay = boat.storageData.GetDestinedItemCount();
                        
                    stopStatusGrp.SetActive(true);
                    stopStatusLbl.text = ReusableData.FormatString(LocalizationManager.GetTranslation("VehicleStatusDocked"), willArrive, willStay);
                } else {
                    if (boat.targetPort != null){
                        // The position is zero-based and -1 when the boat is not in the queue, so
                        // position 0 is shown as 1. The progress fill is set to zero while
                        // queueing.
                        int queueNumber = boat.targetPort.portData.GetQueuePosition(boat);
                        if (queueNumber != -1){
                            stopStatusGrp.SetActive(true);
                            stopStatusLbl.text = ReusableData.FormatString(LocalizationManager.GetTranslation("FishingBoat_Queueing"), queueNumber + 1);
                            currentStopProgressImg.fillAmount = 0f;
                        }
                    }
                }
            } else {
                currentIndicatorGrp.SetActive(false);
            }
        }
        else if (train != null){
            // Reached only when there is no boat; trains show docked status but no queue position.
            currentStopProgressImg.fillAmount = train.GetProgress();
            if (train.currentVehicleStop != null && train.currentVehicleStop.uid == vehicleStop.uid && !isGhostFirst){
                currentIndicatorGrp.SetActive(true);
                if (train.IsDocked()){
                    int willArrive = 0;
                    int willStay = 0;

                    Building port = train.dockedStation;
                    List<Item> itemList = ReusableData.GetItemList();
                    train.GetAllStoredItems(itemList);
                    int count = itemList.Count;
                    while(count-- > 0){
                        if (itemList[count].nextTransportConnection != null && itemList[count].nextTransportConnection.GetEndBuilding() == port){
                            willArrive++;
                        }
                    }
                    ReusableData.Release(itemList);
                    willStay = train.GetDestinedItemCount();
                        
                    stopStatusGrp.SetActive(true);
                    stopStatusLbl.text = ReusableData.FormatString(LocalizationManager.GetTranslation("VehicleStatusDocked"), willArrive, willStay);

                    currentStopProgressImg.fillAmount = train.GetProgress();
                }
            } else {
                currentIndicatorGrp.SetActive(false);
            }
        }

    }

    //========================================================

    public void ClickOpenItemRules(){
        ToggleItemRules(true);
    }

    //========================================================

    public void ClickMoveUp(){
        OnMoveUp();
        // The route has changed, so the whole stop list is redrawn through the entity info panel
        // with the current modify flag.
        GameUI.instance.entityInfoPanel2UI.DrawVehicleStops(boat, isModifying);
    }

    //========================================================

    public void ClickMoveDown(){
        OnMoveDown();
        GameUI.instance.entityInfoPanel2UI.DrawVehicleStops(boat, isModifying);
    }

    //========================================================

    public void ClickRemove(){
        OnRemoveVehicleStop();
        GameUI.instance.entityInfoPanel2UI.DrawVehicleStops(boat, isModifying);
    }

    //========================================================

    public void ClickAddItemRule(){
        // Opens the side panel for adding a rule to this stop, passing both vehicle references and
        // the modify flag.
        GameUI.instance.entityInfoPanel2UI.OpenSelectVehicleStopTransportRulesSidePanel(boat, train, isModifying, vehicleStop);
    }

    //========================================================
}

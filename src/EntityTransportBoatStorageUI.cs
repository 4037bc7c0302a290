/*
 * Shows a transport boat's cargo as a capacity bar and three item grids. The unloading grid holds
 * items whose next connection ends at the docked port, the loading grid holds the stacks the
 * storage reports as destined, and the on-board grid holds every stored stack. Init stores the
 * boat, builds the view and opens the panel. The storage add, remove and expect-change handlers
 * and the docking handler all rebuild the whole view through CustomRefresh. Icons come from the
 * shared asset pool and are tracked together, so each rebuild and Close can return them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using System.Collections.Generic;

public class EntityTransportBoatStorageUI : EntitySubInfoUI {

    [Header("Capacity")]
    public GameObject capacityGrp;
    public TextMeshProUGUI capacityLbl;
    public Image capacityBar;

    [Header("Unloading Storage")]
    public GameObject unloadingStorageGrp;
    public GameObject unloadingEmptyGrp;
    public TextMeshProUGUI unloadingEmptyLbl;
    public TextMeshProUGUI unloadingStorageLbl;
    public Transform unloadingItemGridTfm;

    [Header("Loading Storage")]
    public GameObject loadingStorageGrp;
    public GameObject loadingEmptyGrp;
    public TextMeshProUGUI loadingEmptyLbl;
    public TextMeshProUGUI loadingStorageLbl;
    public Transform loadingItemGridTfm;

    [Header("On Board Storage")]
    public GameObject mainStorageGrp;
    public GameObject mainEmptyGrp;
    public TextMeshProUGUI mainEmptyLbl;
    public TextMeshProUGUI mainStorageLbl;
    public Transform mainItemGridTfm;

    /// <summary>
    /// Width of a full capacity bar; the fill width is stored / capacity times this value, e.g. 30
    /// of 120 items gives 0.25 * 302 = 75.5.
    /// </summary>
    float barWidth = 302f;

    /// <summary>
    /// Pooled icons from all three grids in one list, so ClearUp can return them together whichever
    /// grid they sit in.
    /// </summary>
    List<ItemStorageUI> itemStorageIcons = new List<ItemStorageUI>();

    /// <summary>
    /// Set by Init and cleared by Close; RemoveListeners checks it for null before unsubscribing.
    /// </summary>
    private TransportBoat boat;

    //========================================================

    public void Init(TransportBoat boat){
        // The boat must be stored before CustomRefresh, which reads boat.storageData throughout.
        this.boat = boat;
        CustomRefresh();
        Open();
    }

    //========================================================

    protected override void AddListeners(){
        // Every storage change and docking change leads to a full rebuild rather than an
        // incremental update of one icon.
        boat.storageData.onAddItem += StorageData_onAddItem;
        boat.storageData.onRemoveItem += StorageData_onRemoveItem;
        boat.storageData.onExpectItemChanged += StorageData_onExpectItemChanged;
        boat.onDockedStateChanged += Boat_onDockedStateChanged;
    }

    /// <summary>
    /// Docking decides whether the unloading and loading groups are shown and which port counts as
    /// the unloading destination.
    /// </summary>
    private void Boat_onDockedStateChanged(Building arg1, bool arg2) {
        CustomRefresh();
    }

    protected override void RemoveListeners(){
        // Skips unsubscribing when no boat has been set, since every line below dereferences it.
        if (boat != null){
            boat.storageData.onAddItem -= StorageData_onAddItem;
            boat.storageData.onRemoveItem -= StorageData_onRemoveItem;
            boat.storageData.onExpectItemChanged -= StorageData_onExpectItemChanged;
            boat.onDockedStateChanged -= Boat_onDockedStateChanged;
        }
    }

    private void StorageData_onExpectItemChanged(EntityStorageData storageData, Item obj, EntityStorageData.ExpectChangeType expectChangeType) {
        CustomRefresh();
    }

    private void StorageData_onRemoveItem(EntityStorageData storageData, Item arg1, bool arg2) {
        CustomRefresh();
    }

    private void StorageData_onAddItem(EntityStorageData storageData, Item obj) {
        CustomRefresh();
    }

    /// <summary>
    /// Left empty; the view changes only through CustomRefresh, called from Init and the event
    /// handlers.
    /// </summary>
    public override void Refresh(){
        
    }

    /// <summary>
    /// Hands each icon back to the pool before the list is emptied; otherwise later rebuilds would
    /// leave stale icons in the grids.
    /// </summary>
    void ClearUp(){
        for (int i=itemStorageIcons.Count-1;i>=0;i--){
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(itemStorageIcons[i]);
        }
        itemStorageIcons.Clear();
    }

    /// <summary>
    /// Per-type counts of items bound for the docked port, keyed with ItemIDComparer.instance and
    /// cleared at the start of each count.
    /// </summary>
    Dictionary<ItemID,int> itemDict = new Dictionary<ItemID, int>(ItemIDComparer.instance);

    /// <summary>
    /// Rebuilds every section from scratch in a fixed order: capacity, unloading, loading, then on
    /// board. The pooled item list is kept until the end and released together with the stack list.
    /// </summary>
    void CustomRefresh(){
        // Capacity
        int storedItemCount = boat.storageData.GetStoredItemCount();
        capacityLbl.text = ReusableData.FormatString("{0}/{1}", storedItemCount, boat.storageData.capacity);
        Vector2 sizeDelta = capacityBar.rectTransform.sizeDelta;
		sizeDelta.x = ((float)storedItemCount / (float)boat.storageData.capacity) * barWidth;
		capacityBar.rectTransform.sizeDelta = sizeDelta;

        // Old icons are returned before any new ones are added, so icons from the previous rebuild
        // do not remain.
        ClearUp();

        // Unloading items are those whose next transport connection ends at this port.
        Building port = boat.dockedPort;

        // Unloading
        unloadingStorageGrp.SetActive(boat.IsDocked());

        List<ItemStack> itemStackList = ReusableData.GetItemStackList();
        List<Item> itemList = ReusableData.GetItemList();
        boat.storageData.GetAllStoredItems(itemList);
        itemDict.Clear();
        // Items with no next connection are skipped. For example, three iron items and one wood
        // item bound for this port give the entries iron:3 and wood:1.
        for (int i=itemList.Count-1;i>=0;i--){
            Item item = itemList[i];
            if (item.nextTransportConnection == null) continue;
            Building endBuilding = item.nextTransportConnection.GetEndBuilding();
            if (endBuilding == port){
                if (itemDict.TryGetValue(item.typeId, out int count)){
                    itemDict[item.typeId] = count + 1;
                } else {
                    itemDict.Add(item.typeId, 1);
                }
            }
        }
        // Each counted type becomes one stack, in the dictionary's enumeration order.
        foreach (var kv in itemDict){
            itemStackList.Add(new ItemStack{
                itemTypeId = kv.Key,
                quantity = kv.Value
            });
        }

        // Sum of the stack quantities, shown in the unloading header.
        int boatUnloadingCount = 0;

        bool unloadingHasItems = itemStackList.Count > 0;
        // The empty message and the item grid are toggled in opposite directions, so only one of
        // them shows.
        unloadingEmptyGrp.SetActive(!unloadingHasItems);
        unloadingItemGridTfm.gameObject.SetActive(unloadingHasItems);
        if (unloadingHasItems){
            for (int i = 0, count = itemStackList.Count; i < count; i++){
                ItemStack itemStack = itemStackList[i];
                ItemStorageUI itemStorageUI = ResourceSingleton<AssetPoolManager>.Instance.Get<ItemStorageUI>();
                itemStorageUI.Init(itemStack, ItemStorageUI.Context.Boat);
                itemStorageUI.Activate(unloadingItemGridTfm, true);
                itemStorageIcons.Add(itemStorageUI);
                boatUnloadingCount += itemStack.quantity;
            }
        }
        unloadingEmptyLbl.text = LocalizationManager.GetTranslation("EntityTransportBoatStorageUnloadingEmpty");
        unloadingStorageLbl.text = ReusableData.FormatString(LocalizationManager.GetTranslation("EntityTransportBoatStorageUnloadingHeader"), boatUnloadingCount);

        // The unloading stack list is released here; the item list is still held until the end of
        // the method.
        ReusableData.Release(itemStackList);

        // Loading
        loadingStorageGrp.SetActive(boat.IsDocked());

        // Stacks reported by GetDestinedItemStacks are shown in the loading grid, and their
        // quantities are summed for its header.
        List<ItemStack> destinedItemStacks = ReusableData.GetItemStackList();
        boat.storageData.GetDestinedItemStacks(destinedItemStacks);

        int boatLoadingCount = 0;

        bool loadingHasItems = destinedItemStacks.Count > 0;
        loadingEmptyGrp.SetActive(!loadingHasItems);
        loadingItemGridTfm.gameObject.SetActive(loadingHasItems);
        if (loadingHasItems){
            for (int i = 0, count = destinedItemStacks.Count; i < count; i++){
                ItemStack itemStack = destinedItemStacks[i];
                ItemStorageUI itemStorageUI = ResourceSingleton<AssetPoolManager>.Instance.Get<ItemStorageUI>();
                itemStorageUI.Init(itemStack, ItemStorageUI.Context.Boat);
                itemStorageUI.Activate(loadingItemGridTfm, true);
                itemStorageIcons.Add(itemStorageUI);
                boatLoadingCount += itemStack.quantity;
            }
        }
        loadingEmptyLbl.text = LocalizationManager.GetTranslation("EntityTransportBoatStorageLoadingEmpty");
        loadingStorageLbl.text = ReusableData.FormatString(LocalizationManager.GetTranslation("EntityTransportBoatStorageLoadingHeader"), boatLoadingCount);

        // The same list is emptied and reused for the on-board grid instead of being released and
        // fetched again.
        destinedItemStacks.Clear();

        // Storage
        boat.storageData.GetStoredItemStacks(destinedItemStacks);

        // Sum of the on-board stack quantities, shown in the on-board header.
        int storedCount = 0;

        bool storageHasItems = destinedItemStacks.Count > 0;
        mainEmptyGrp.SetActive(!storageHasItems);
        mainItemGridTfm.gameObject.SetActive(storageHasItems);
        if (storageHasItems){
            for (int i = 0, count = destinedItemStacks.Count; i < count; i++){
                ItemStack itemStack = destinedItemStacks[i];
                ItemStorageUI itemStorageUI = ResourceSingleton<AssetPoolManager>.Instance.Get<ItemStorageUI>();
                itemStorageUI.Init(itemStack, ItemStorageUI.Context.Boat);
                itemStorageUI.Activate(mainItemGridTfm, true);
                itemStorageIcons.Add(itemStorageUI);
                storedCount += itemStack.quantity;
            }
        }
        mainEmptyLbl.text = LocalizationManager.GetTranslation("EntityTransportBoatStorageMainEmpty");
        mainStorageLbl.text = ReusableData.FormatString(LocalizationManager.GetTranslation("EntityTransportBoatStorageOnBoardHeader"), storedCount);

        // Both pooled lists still held are returned here.
        ReusableData.Release(destinedItemStacks);
        ReusableData.Release(itemList);
    }

    //========================================================

    public override void Close(){
        // Icons go back to the pool first; the boat is cleared only after base.Close, so it is
        // still set while base.Close runs.
        ClearUp();
        base.Close();
        boat = null;
    }

    //========================================================
}

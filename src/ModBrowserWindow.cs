/*
 * Runs the mod browser window, whose three tabs choose which mods are active, browse Steam
 * Workshop search results and list the player's own local mods. Opening it with
 * ModBrowserWindowParams sets the source and page mode. These decide which tabs show, the title,
 * and where active choices are stored: in the caller's activeModIds list when one is given,
 * otherwise in the user's last-selected mods for that source. UpdateView either draws rows at once
 * through DrawMods or starts a Workshop query, and the rows are drawn when that query's completion
 * event arrives. Rows come from an asset pool, so ClearMods returns them all before each draw, and
 * selection survives a redraw through stored ids rather than row references. Workshop subscribe,
 * unsubscribe and install events only set a flag, which Update turns into a redraw on the next
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using MiroRix.UI;
using I2.Loc;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ModBrowserWindow : ProjectRomeWindow
{
    /// <summary>
    /// The three tabs. ChooseActive splits its rows between an active holder and an available
    /// holder, while the other two tabs draw into mainRowHolderTfm.
    /// </summary>
    public enum TabType
    {
        ChooseActive,
        Workshop,
        MyMods,
    }

    /// <summary>
    /// Where the window was opened from. When no activeModIds list is given, it picks which
    /// last-selected set backs the checkboxes. It also picks how map editor ids are formed and
    /// which window DoClose returns to.
    /// </summary>
    public enum SourceType
    {
        _None,

        ModsMenu,
        Sandbox,
        RandomMap,
        MapEditor,
        NewScenario,
        MainMenu,
        InGame,
        Multiplayer
    }

    /// <summary>
    /// Picks the title text and, through tabDict, which tab toggles are shown.
    /// </summary>
    public enum PageMode
    {
        ManageMyMods,
        WorkshopBrowser,
        ChooseActive
    }

    /// <summary>
    /// Tab toggles shown for each page mode. For example, ChooseActive shows the ChooseActive and
    /// Workshop toggles. ProcessOpen also hides the Workshop toggle unless the platform is STEAM. A
    /// page mode missing from this map leaves the toggles as they were.
    /// </summary>
    private Dictionary<PageMode, HashSet<TabType>> tabDict = new Dictionary<PageMode, HashSet<TabType>>()
    {
        { PageMode.ManageMyMods, new HashSet<TabType>() { TabType.MyMods } },
        { PageMode.ChooseActive, new HashSet<TabType>() { TabType.ChooseActive, TabType.Workshop } },
        { PageMode.WorkshopBrowser, new HashSet<TabType>() { TabType.Workshop } },
    };


    public TextMeshProUGUI mainTitleLbl;
    public Toggle manageTabTgl;
    public Toggle workshopTabTgl;
    public Toggle myModsTabTgl;
    public Transform manageAvailableRowHolderTfm;
    public Transform manageActiveRowHolderTfm;
    public Transform mainRowHolderTfm;
    public TextMeshProUGUI emptyLbl;
    public TextMeshProUGUI loadingLbl;
    public GameObject workshopHeaderGrp;
    public GameObject myModsHeaderGrp;
    public GameObject manageModsGrp;
    public GameObject rowViewerGrp;

    [Header("Workshop Mods")]
    public GameObject workshopModsEmptyGrp;

    [Header("Available Mods")]
    public GameObject availableModsEmptyGrp;
    public GameObject activeModsEmptyGrp;
    public TextMeshProUGUI availableFilterTypeTxt;

    [Header("My Mods")]
    public GameObject myModsEmptyGrp;

    [Header("Sort Type")]
    public TextMeshProUGUI sortTypeLbl;

    [Header("Footer")]
    public GameObject footerPageInfoGrp;
    public TextMeshProUGUI pageStartCountLbl;
    public TextMeshProUGUI pageEndCountLbl;
    public TextMeshProUGUI pageTotalCountLbl;
    public Button prevBtn;
    public Button nextBtn;
    public Button exportCodexBtn;
    public Button wikiBtn;
    public Button discordBtn;
    public Button steamWorkshopBtn;

    public ModBrowserLocalModPanelUI modBrowserLocalModPanelUI;
    public ModBrowserWorkshopModPanelUI modBrowserWorkshopModPanelUI;

    /// <summary>
    /// Highlighted row on the ChooseActive tab. Pooled rows are recycled on every redraw, so this
    /// reference is rebuilt from selectedManageId each time.
    /// </summary>
    ModBrowserManageRowUI selectedManageRowUI;
    ModBrowserWorkshopRowUI selectedWorkshopRowUI = null;
    /// <summary>
    /// Published file id of the selected Workshop row, 0 for none. DrawMods compares each result
    /// against it to re-highlight the row after a redraw.
    /// </summary>
    ulong selectedWorkshopFileId = 0;
    ModBrowserLocalRowUI selectedLocalRowUI = null;
    string selectedLocalId = "";
    string selectedManageId = "";
    /// <summary>
    /// Id of a QueryItem call started from RowOnonSelect, 0 when nothing is awaited. Completion
    /// events for any other id are ignored.
    /// </summary>
    ulong queryingWorkshopPublishedFileId = 0;
    ulong lastPublishedFileId = 0;

    /// <summary>
    /// Set by Workshop events so the redraw happens in Update rather than inside the event
    /// callback.
    /// </summary>
    bool refreshNextFrame = false;

    string currentSearchText = "";
    /// <summary>
    /// Tags sent with each Workshop query, rebuilt by BuildSearchTags before every search.
    /// </summary>
    List<string> currentSearchTags = new List<string>();

    ModBrowserWindowParams param;

    TabType currentTabType;
    int currentPlayerCount;
    int maxPlayerCount = 2;
    /// <summary>
    /// One-based page of Workshop results. RefreshPage and the prev button both depend on page 1
    /// being the first.
    /// </summary>
    uint currentPageIndex = 1;
    /// <summary>
    /// Filled in from the latest search results in DrawMods and read by RefreshPage for the footer
    /// labels and the next button.
    /// </summary>
    bool isNextPageEnabled;
    int resultsCount;
    SourceType sourceType;
    /// <summary>
    /// Same list object as param.activeModIds, so RowOnonToggle edits the caller's list directly.
    /// When it is null, choices go to the user's last-selected mods instead.
    /// </summary>
    List<string> activeModIds;
    /// <summary>
    /// Ids of every checked row from the last ChooseActive draw. In the map editor, active ids
    /// missing from here are drawn as placeholder rows.
    /// </summary>
    public List<string> recognisedModIds = new List<string>();

    /// <summary>
    /// Workshop query orders cycled by the sort buttons; currentSortTypeIndex always stays within 0
    /// to Count - 1.
    /// </summary>
    List<EUGCQuery> sortTypes = new List<EUGCQuery>() { EUGCQuery.k_EUGCQuery_RankedByPublicationDate, EUGCQuery.k_EUGCQuery_RankedByTotalUniqueSubscriptions, EUGCQuery.k_EUGCQuery_RankedByVote };
    int currentSortTypeIndex = 0;

    private AvailableFilterType currentAvailableFilterType = AvailableFilterType.All;

    /// <summary>
    /// Filters only unchecked rows on the ChooseActive tab, because checked rows are always drawn.
    /// Core rows exist only in the editor, so ChangeAvailableFilterType skips Core outside it.
    /// </summary>
    enum AvailableFilterType
    {
        All,
        Local,
        Workshop,
        Core,
    }

    /// <summary>
    /// Returns every pooled row of all three kinds and drops the row references. The stored
    /// selection ids are kept, so the next DrawMods can highlight the same entries again.
    /// </summary>
    void ClearMods()
    {
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<ModBrowserWorkshopRowUI>();
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<ModBrowserLocalRowUI>();
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<ModBrowserManageRowUI>();

        selectedLocalRowUI = null;

        // The manage row is unselected before it is dropped, so its highlight is not carried into
        // the row's next pooled use.
        if (selectedManageRowUI != null)
        {
            selectedManageRowUI.Unselect();
        }
        selectedManageRowUI = null;

        selectedWorkshopRowUI = null;
    }

    /// <summary>
    /// Rebuilds the rows for currentTabType from scratch. For each mod it decides the checked
    /// state, whether the filter shows it, which holder it goes in, and whether it is the stored
    /// selection.
    /// </summary>
    void DrawMods()
    {
        Debug.LogFormat("DrawMods!");


        ClearMods();

        recognisedModIds.Clear();

        availableModsEmptyGrp.SetActive(false);
        activeModsEmptyGrp.SetActive(false);
        myModsEmptyGrp.SetActive(false);
        workshopModsEmptyGrp.SetActive(false);

        Debug.LogFormat("currentViewType: {0}", currentTabType);

        switch (currentTabType)
        {
            case TabType.ChooseActive:
                {
                    // Workshop mods come first, then local mods, then core mods in the editor
                    // only. Within each holder, rows appear in that order.
                    List<ModEntry> wlist = ResourceSingleton<ModManager>.Instance.GetWorkshopMods();
                    loadingLbl.gameObject.SetActive(false);

                    int availableCount = 0;
                    int activeCount = 0;

                    for (int i = 0; i < wlist.Count; i++)
                    {
                        var entry = wlist[i];

                        bool isChecked;

                        if (param.sourceType == SourceType.NewScenario)
                        {
                            // The null-conditional falls back to the user's saved choice only when
                            // no activeModIds list was given. With a list, absence from the list
                            // means unchecked.
                            isChecked = activeModIds?.Contains(entry.GetUniqueId()) ?? ProjectRomeUser.me.IsModLastSelectedCreateMap(entry);

                        }
                        else if (param.sourceType == SourceType.Multiplayer)
                        {
                            isChecked = activeModIds?.Contains(entry.GetUniqueId()) ?? ProjectRomeUser.me.IsModLastSelectedMultiplayer(entry);
                        }
                        else
                        {
                            isChecked = activeModIds?.Contains(entry.GetUniqueId()) ?? ProjectRomeUser.me.IsModLastSelected(entry);
                        }

                        if (isChecked)
                        {
                            recognisedModIds.Add(entry.GetUniqueId());
                        }

                        // A checked row always shows. An unchecked row shows only under the All
                        // filter or the filter for its own kind.
                        if (isChecked || currentAvailableFilterType == AvailableFilterType.All || currentAvailableFilterType == AvailableFilterType.Workshop)
                        {
                            ModBrowserManageRowUI w = ResourceSingleton<AssetPoolManager>.Instance.Get<ModBrowserManageRowUI>();

                            // Compared by unique id, because the earlier row object was returned
                            // to the pool by ClearMods.
                            var isSelected = entry.GetUniqueId() == selectedManageId;

                            w.Init(entry, isChecked, isSelected);

                            if (isSelected)
                            {
                                selectedManageRowUI = w;
                            }

                            // Handlers are attached again on each draw, because every row is taken
                            // fresh from the pool.
                            w.onSelect += RowOnonSelect;
                            w.onToggle += RowOnonToggle;

                            // Checked rows go to the active holder and the rest to the available
                            // holder, with the counts kept for the empty-group messages below.
                            if (isChecked)
                            {
                                activeCount++;
                                w.Activate(manageActiveRowHolderTfm);
                            }
                            else
                            {
                                availableCount++;
                                w.Activate(manageAvailableRowHolderTfm);
                            }
                        }
                    }

                    var llist = ResourceSingleton<ModManager>.Instance.GetMods();

                    for (int i = 0; i < llist.Count; i++)
                    {
                        var entry = llist[i];

                        bool isChecked;
                        if (param.sourceType == SourceType.NewScenario)
                        {
                            isChecked = activeModIds?.Contains(entry.GetUniqueId()) ?? ProjectRomeUser.me.IsModLastSelectedCreateMap(entry);

                            if(isChecked)
                            {
                                recognisedModIds.Add(entry.GetUniqueId());
                            }
                        }
                        else if (param.sourceType == SourceType.MapEditor)
                        {
                            // The map editor keys a local mod by its map embedded scenario id
                            // rather than its unique id. RowOnonToggle adds that same form, so the
                            // checked state follows the editor's list.
                            var cdUid = ModEntry.GetScenarioDataUniqueId(entry.id, ModEntry.Type.MapEmbedded);
                            Debug.LogFormat("** DR activeModIds: {0}", activeModIds.PrintList());
                            Debug.LogFormat("** DR checkModId: {0}", cdUid);

                            // Without a list, nothing is checked in the map editor, because there
                            // is no saved selection to fall back on.
                            isChecked = activeModIds?.Contains(cdUid) ?? false;

                            if (isChecked)
                            {
                                recognisedModIds.Add(cdUid);
                            }

                        }
                        else if (param.sourceType == SourceType.Multiplayer)
                        {
                            isChecked = activeModIds?.Contains(entry.GetUniqueId()) ?? ProjectRomeUser.me.IsModLastSelectedMultiplayer(entry);
                        }
                        else
                        {
                            isChecked = activeModIds?.Contains(entry.GetUniqueId()) ?? ProjectRomeUser.me.IsModLastSelected(entry);

                            if (isChecked)
                            {
                                recognisedModIds.Add(entry.GetUniqueId());
                            }
                        }

                        if (isChecked || currentAvailableFilterType == AvailableFilterType.All || currentAvailableFilterType == AvailableFilterType.Local)
                        {
                            var mw = ResourceSingleton<AssetPoolManager>.Instance.Get<ModBrowserManageRowUI>();
                            var isSelected = entry.GetUniqueId() == selectedManageId;

                            mw.Init(entry, isChecked, isSelected);

                            if (isSelected)
                            {
                                selectedManageRowUI = mw;
                            }

                            mw.onSelect += RowOnonSelect;
                            mw.onToggle += RowOnonToggle;

                            if (isChecked)
                            {
                                activeCount++;
                                mw.Activate(manageActiveRowHolderTfm);
                            }
                            else
                            {
                                availableCount++;
                                mw.Activate(manageAvailableRowHolderTfm);
                            }
                        }
                    }

                    // Core mods are offered only when running in the editor.
                    if (Application.isEditor)
                    {
                        var cList = ResourceSingleton<ModManager>.Instance.GetCoreMods();


                        for (int i = 0; i < cList.Count; i++)
                        {
                            var entry = cList[i];

                            bool isChecked;
                            if (param.sourceType == SourceType.NewScenario)
                            {
                                isChecked = activeModIds?.Contains(entry.GetUniqueId()) ?? ProjectRomeUser.me.IsModLastSelectedCreateMap(entry);
                                if (isChecked)
                                {
                                    recognisedModIds.Add(entry.GetUniqueId());
                                }
                            }
                            else if (param.sourceType == SourceType.MapEditor)
                            {
                                // Unlike local mods, core mods keep their own type in the scenario
                                // id, matching the Core branch in RowOnonToggle.
                                var cdUid = ModEntry.GetScenarioDataUniqueId(entry.id, entry.type);
                                isChecked = activeModIds?.Contains(cdUid) ?? false;

                                if (isChecked)
                                {
                                    recognisedModIds.Add(cdUid);
                                }

                            }
                            else
                            {
                                isChecked = activeModIds?.Contains(entry.GetUniqueId()) ?? ProjectRomeUser.me.IsModLastSelected(entry);
                                if (isChecked)
                                {
                                    recognisedModIds.Add(entry.GetUniqueId());
                                }
                            }

                            if (isChecked || currentAvailableFilterType == AvailableFilterType.All || currentAvailableFilterType == AvailableFilterType.Core)
                            {
                                var mw = ResourceSingleton<AssetPoolManager>.Instance.Get<ModBrowserManageRowUI>();

                                var isSelected = entry.GetUniqueId() == selectedManageId;

                                mw.Init(entry, isChecked, isSelected);

                                if (isSelected)
                                {
                                    selectedManageRowUI = mw;
                                }

                                mw.onSelect += RowOnonSelect;
                                mw.onToggle += RowOnonToggle;

                                if (isChecked)
                                {
                                    activeCount++;
                                    mw.Activate(manageActiveRowHolderTfm);
                                }
                                else
                                {
                                    availableCount++;
                                    mw.Activate(manageAvailableRowHolderTfm);
                                }
                            }
                        }
                    }

                    // Active ids that matched no drawn mod, for example a map embedded mod not
                    // installed here, still get a checked row so they stay visible and can be
                    // unchecked.
                    if (param.sourceType == SourceType.MapEditor && activeModIds != null)
                    {
                        Debug.LogFormat("__activeModIds: {0}", activeModIds.PrintList());
                        Debug.LogFormat("__recognisedModIds: {0}", recognisedModIds.PrintList());

                        foreach (var modId in activeModIds)
                        {
                            if (!recognisedModIds.Contains(modId))
                            {
                                var mw = ResourceSingleton<AssetPoolManager>.Instance.Get<ModBrowserManageRowUI>();

                                var isSelected = modId == selectedManageId;

                                // The row has no ModEntry, only the raw id. RowOnonToggle removes
                                // such rows from the list by rowUI.modId.
                                mw.Init(null, true, isSelected, modId);

                                if (isSelected)
                                {
                                    selectedManageRowUI = mw;
                                }

                                mw.onSelect += RowOnonSelect;
                                mw.onToggle += RowOnonToggle;

                                activeCount++;
                                mw.Activate(manageActiveRowHolderTfm);
                            }
                        }
                    }


                    // The active-empty message shows only when nothing is active but something
                    // could be activated. With both holders empty, only the available-empty
                    // message shows.
                    activeModsEmptyGrp.SetActive(activeCount == 0 && availableCount > 0);
                    availableModsEmptyGrp.SetActive(availableCount == 0);
                    // The ChooseActive tab is not paged, so the page footer is hidden.
                    footerPageInfoGrp.SetActive(false);

                    break;
                }
            // Lists local mods only, without checkboxes. The selection is matched on entry.id, the
            // same value RowOnonSelect stores.
            case TabType.MyMods:
                {
                    var list = ResourceSingleton<ModManager>.Instance.GetMods();
                    myModsEmptyGrp.SetActive(list.Count == 0);
                    loadingLbl.gameObject.SetActive(false);

                    for (int i = 0; i < list.Count; i++)
                    {
                        var entry = list[i];

                        // Matched by the id kept when the row was selected, as ClearMods has
                        // already dropped the old row.
                        var isSelected = entry.id == selectedLocalId;

                        var w = ResourceSingleton<AssetPoolManager>.Instance.Get<ModBrowserLocalRowUI>();
                        w.Init(entry, isSelected);

                        if (isSelected)
                        {
                            selectedLocalRowUI = w;
                        }

                        w.onSelect += RowOnonSelect;
                        w.Activate(mainRowHolderTfm);
                        // Each row is moved to the end of the holder, so the on-screen order
                        // follows the list order wherever the pooled object sat before.
                        w.transform.SetAsLastSibling();
                    }
                    break;
                }
            case TabType.Workshop:
                {
                    // Draws the latest page returned by the WorkshopManager search. This runs from
                    // OnSearchCompleted, after DoSearch issued the query.
                    List<SteamUGCDetails_t> results = ResourceSingleton<WorkshopManager>.Instance.GetSearchResults();

                    // Counted before the version filter below, so the footer range covers hidden
                    // results too.
                    resultsCount = results.Count;
                    isNextPageEnabled = ResourceSingleton<WorkshopManager>.Instance.HasNextPage();
                    RefreshPage();

                    footerPageInfoGrp.SetActive(results.Count != 0);

                    workshopModsEmptyGrp.SetActive(results.Count == 0);
                    loadingLbl.gameObject.SetActive(false);

                    int index = 0;
                    foreach (var details in results)
                    {
                        bool add = true;

                        // Items whose metadata says they need a newer game bundle than this build
                        // are hidden. Items with no metadata, or empty metadata, are always shown.
                        if (ResourceSingleton<WorkshopManager>.Instance.TryGetMetadata(details.m_nPublishedFileId.m_PublishedFileId, out string metadataStr) && !string.IsNullOrEmpty(metadataStr))
                        {
                            var data = new ModWorkshopMetaData();
                            data.DecodeFromStr(metadataStr);

                            // For example, an item built for bundle version 12 is skipped when the
                            // running bundleVersion is 11.
                            if (data.gameBundleVersion > ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion)
                            {
                                add = false;
                            }
                        }

                        if (add)
                        {
                            var w = ResourceSingleton<AssetPoolManager>.Instance.Get<ModBrowserWorkshopRowUI>();

                            var isSelected = details.m_nPublishedFileId.m_PublishedFileId == selectedWorkshopFileId;

                            // index counts only the rows actually shown, so skipped items leave no
                            // gaps in the numbering.
                            w.Init(index, details, isSelected);

                            if (isSelected)
                            {
                                selectedWorkshopRowUI = w;
                            }

                            w.onSelect += WorkshopModEntryDetails_onClick;
                            w.Activate(mainRowHolderTfm);

                            w.transform.SetAsLastSibling();
                            index++;
                        }
                    }

                    modBrowserLocalModPanelUI.gameObject.SetActive(false);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Records a checkbox change and then redraws, which moves the row between the active and
    /// available holders.
    /// </summary>
    void RowOnonToggle(ModBrowserManageRowUI rowUI, bool isOn)
    {
        if (activeModIds != null)
        {
            if (isOn)
            {
                // In the map editor the list holds scenario ids. Core mods use the Core form and
                // every other type uses the map embedded form, matching how DrawMods looks them
                // up.
                if (sourceType == SourceType.MapEditor)
                {
                    if(rowUI.modEntry.type == ModEntry.Type.Core) 
                    { 
                        activeModIds.Add (ModEntry.GetScenarioDataUniqueId(rowUI.modEntry.id, ModEntry.Type.Core));
                    } else
                    {
                        activeModIds.Add(ModEntry.GetScenarioDataUniqueId(rowUI.modEntry.id, ModEntry.Type.MapEmbedded));
                    }
                }
                else
                {
                    activeModIds.Add(rowUI.modEntry.GetUniqueId());
                }
            }
            else
            {
                if (rowUI.modEntry != null)
                {
                    // The map editor holds a local mod under its map embedded id, as it was added.
                    activeModIds.Remove(sourceType == SourceType.MapEditor && rowUI.modEntry.type == ModEntry.Type.Local
                        ? ModEntry.GetScenarioDataUniqueId(rowUI.modEntry.id, ModEntry.Type.MapEmbedded) : rowUI.modEntry.GetUniqueId());
                } else
                {
                    // Placeholder rows drawn for unrecognised ids have no ModEntry, so they are
                    // removed by their raw id.
                    activeModIds.Remove(rowUI.modId);
                }
            }
        }
        else
        {
            // Without a caller list the choice is saved per source: one set for new scenarios, one
            // for multiplayer, one for everything else. DrawMods reads the same three sets.
            if (param.sourceType == SourceType.NewScenario)
            {
                ProjectRomeUser.me.ToggleLastSelectedCreateMapMod(rowUI.modEntry, isOn);
            }
            else if (param.sourceType == SourceType.Multiplayer)
            {
                ProjectRomeUser.me.ToggleLastSelectedMultiplayerMod(rowUI.modEntry, isOn);
            }
            else
            {
                ProjectRomeUser.me.ToggleLastSelectedMod(rowUI.modEntry, isOn);
            }
        }

        DrawMods();
    }

    /// <summary>
    /// Selects a ChooseActive row and opens the matching detail panel. For a Workshop mod it shows
    /// cached details, or asks for them and opens the panel when
    /// WorkshopManagerOnonQueryItemCompleted receives the matching id.
    /// </summary>
    void RowOnonSelect(ModBrowserManageRowUI rowUI)
    {
        Debug.LogFormat("RowOnonSelect - rowUI: {0}", rowUI.modEntry.id);

        if (selectedManageRowUI != null)
        {
            selectedManageRowUI.Unselect();
        }

        selectedManageRowUI = rowUI;
        selectedManageId = rowUI.modEntry.GetUniqueId();
        // Cleared first so that a reply to a previously selected Workshop mod cannot open its
        // panel over this selection.
        queryingWorkshopPublishedFileId = 0;

        if (rowUI.modEntry.type == ModEntry.Type.Local)
        {
            modBrowserLocalModPanelUI.gameObject.SetActive(true);
            modBrowserWorkshopModPanelUI.gameObject.SetActive(false);
            modBrowserLocalModPanelUI.Init(rowUI.modEntry, currentTabType);
        }
        else if (rowUI.modEntry.type == ModEntry.Type.Workshop)
        {
            // Both panels stay hidden while the details are looked up, so the previous mod's panel
            // is not left showing.
            modBrowserLocalModPanelUI.gameObject.SetActive(false);
            modBrowserWorkshopModPanelUI.gameObject.SetActive(false);

            if (ResourceSingleton<WorkshopManager>.Instance.TryGetDetails(rowUI.modEntry.workshopPublishedFileId, out SteamUGCDetails_t details))
            {
                modBrowserLocalModPanelUI.gameObject.SetActive(false);
                modBrowserWorkshopModPanelUI.gameObject.SetActive(true);
                modBrowserWorkshopModPanelUI.Init(details, GetMetadata(rowUI.modEntry.workshopPublishedFileId));
            }
            else
            {
                // Recorded before the query is sent, so the completion handler can recognise the
                // reply even if it arrives straight away.
                queryingWorkshopPublishedFileId = rowUI.modEntry.workshopPublishedFileId;
                ResourceSingleton<WorkshopManager>.Instance.QueryItem(rowUI.modEntry.workshopPublishedFileId);
            }
        }
    }

    /// <summary>
    /// Selects a My Mods row. It stores entry.id, not the unique id, because the MyMods draw
    /// matches on entry.id.
    /// </summary>
    void RowOnonSelect(ModBrowserLocalRowUI rowUI)
    {
        if (selectedLocalRowUI != null)
        {
            selectedLocalRowUI.Unselect();
        }

        selectedLocalRowUI = rowUI;
        selectedLocalId = rowUI.modEntry.id;

        modBrowserLocalModPanelUI.gameObject.SetActive(true);
        modBrowserWorkshopModPanelUI.gameObject.SetActive(false);
        modBrowserLocalModPanelUI.Init(rowUI.modEntry, currentTabType);
    }

    /// <summary>
    /// Tab listeners are added once for the window's lifetime, while Workshop events are hooked in
    /// Enable and unhooked in Disable.
    /// </summary>
    void Awake()
    {
        manageTabTgl.onValueChanged.AddListener(ClickAvailable);
        workshopTabTgl.onValueChanged.AddListener(ClickWorkshop);
        myModsTabTgl.onValueChanged.AddListener(ClickMyMods);
    }

    /// <summary>
    /// Hooks Workshop and panel events only while the window is enabled. Each subscription here has
    /// a matching removal in Disable.
    /// </summary>
    protected override void Enable()
    {
        base.Enable();

        WorkshopManager.onSearchCompleted += OnSearchCompleted;
        WorkshopManager.onQueryItemCompleted += WorkshopManagerOnonQueryItemCompleted;
        WorkshopManager.onSubscribeEvent += OnSubscribeEvent;
        // Unsubscribe shares the subscribe handler, because both only ask for a redraw.
        WorkshopManager.onUnsubscribeEvent += OnSubscribeEvent;
        WorkshopManager.onInstallEvent += OnInstallEvent;
        WorkshopManager.onModPublishComplete += WorkshopManagerOnonModPublishComplete;
        WorkshopManager.onModUnpublishComplete += WorkshopManagerOnonModUnpublishComplete;
        modBrowserLocalModPanelUI.onDeleteMod += LocalModPanel_onDeleteMod;

        modBrowserWorkshopModPanelUI.Enable();
    }

    protected override void Disable()
    {
        base.Disable();

        WorkshopManager.onSearchCompleted -= OnSearchCompleted;
        WorkshopManager.onQueryItemCompleted -= WorkshopManagerOnonQueryItemCompleted;
        WorkshopManager.onSubscribeEvent -= OnSubscribeEvent;
        WorkshopManager.onUnsubscribeEvent -= OnSubscribeEvent;
        WorkshopManager.onInstallEvent -= OnInstallEvent;
        WorkshopManager.onModPublishComplete -= WorkshopManagerOnonModPublishComplete;
        WorkshopManager.onModUnpublishComplete -= WorkshopManagerOnonModUnpublishComplete;
        modBrowserLocalModPanelUI.onDeleteMod -= LocalModPanel_onDeleteMod;

        modBrowserWorkshopModPanelUI.Disable();

        // Only the Workshop row reference is dropped here. The stored ids are left for the next
        // draw.
        selectedWorkshopRowUI = null;
    }

    protected override void Update()
    {
        base.Update();

        // The flag is cleared after DrawMods runs, so several events in one frame cause a single
        // redraw.
        if (refreshNextFrame)
        {
            DrawMods();
            refreshNextFrame = false;
        }
    }

    /// <summary>
    /// Opens the Workshop detail panel for the item requested in RowOnonSelect, using details that
    /// are now cached.
    /// </summary>
    private void WorkshopManagerOnonQueryItemCompleted(ulong id)
    {
        if (queryingWorkshopPublishedFileId != id)
        {
            return;
        }
        // Answered: the panel's own query of the item must not open it again.
        queryingWorkshopPublishedFileId = 0;

        modBrowserLocalModPanelUI.gameObject.SetActive(false);
        modBrowserWorkshopModPanelUI.gameObject.SetActive(true);
        modBrowserWorkshopModPanelUI.Init(ResourceSingleton<WorkshopManager>.Instance.GetDetails(id), GetMetadata(id));
    }

    /// <summary>
    /// The local panel is refreshed after both publish and unpublish, whatever the result, so it
    /// reflects the mod's new Workshop state.
    /// </summary>
    private void WorkshopManagerOnonModUnpublishComplete(ModEntry arg1, ulong arg2, EResult arg3)
    {
        modBrowserLocalModPanelUI.Refresh();
    }

    private void WorkshopManagerOnonModPublishComplete(ModEntry arg1, ulong arg2, EResult arg3, bool arg4)
    {
        modBrowserLocalModPanelUI.Refresh();
    }

    /// <summary>
    /// Deletes the mod, closes its panel and forgets the selection, then redraws the current tab.
    /// </summary>
    void LocalModPanel_onDeleteMod(ModEntry modEntry)
    {
        ResourceSingleton<ModManager>.Instance.DeleteMod(modEntry);
        modBrowserLocalModPanelUI.gameObject.SetActive(false);
        selectedLocalId = "";
        UpdateView(currentTabType);
    }

    private void OnSearchCompleted()
    {
        Debug.LogFormat("ModBrowserWindow.OnSearchCompleted");
        DrawMods();
    }

    void OnSubscribeEvent(ulong id)
    {
        refreshNextFrame = true;
    }

    void OnInstallEvent(ulong id)
    {
        refreshNextFrame = true;
    }

    /// <summary>
    /// Returns pooled rows before the base teardown, so they are not destroyed along with the
    /// window.
    /// </summary>
    public override void FinaliseDestroy()
    {
        ClearMods();

        base.FinaliseDestroy();
    }

    /// <summary>
    /// Sets up the window from the open parameters before it is shown. The tab contents are drawn
    /// later, in OnOpenComplete.
    /// </summary>
    protected override IEnumerator ProcessOpen(WindowParams parameters)
    {
        // Becomes null when no parameters, or parameters of another type, are passed. Source,
        // list, tabs and title then keep their previous values.
        param = parameters as ModBrowserWindowParams;

        modBrowserLocalModPanelUI.gameObject.SetActive(false);
        modBrowserWorkshopModPanelUI.gameObject.SetActive(false);
        emptyLbl.gameObject.SetActive(false);
        wikiBtn.gameObject.SetActive(false);
        discordBtn.gameObject.SetActive(false);
        steamWorkshopBtn.gameObject.SetActive(false);

        if (param != null)
        {
            sourceType = param.sourceType;
            activeModIds = param.activeModIds;

            Debug.LogFormat("*** activeModIds: {0}", activeModIds.PrintList());

            if (tabDict.TryGetValue(param.pageMode, out var tabs))
            {
                manageTabTgl.gameObject.SetActive(tabs.Contains(TabType.ChooseActive));
                // The Workshop tab also needs the Steam platform, even in page modes that list it.
                workshopTabTgl.gameObject.SetActive(tabs.Contains(TabType.Workshop) && ResourceSingleton<ProjectRomeSettings>.Instance.platformType == ProjectRomeSettings.PlatformType.STEAM);
                myModsTabTgl.gameObject.SetActive(tabs.Contains(TabType.MyMods));
            }

            switch (param.pageMode)
            {
                case PageMode.ManageMyMods:
                    mainTitleLbl.text = LocalizationManager.GetTranslation("ModBrowser_ManageModsTitle");
                    break;

                case PageMode.WorkshopBrowser:
                    mainTitleLbl.text = LocalizationManager.GetTranslation("ModBrowser_WorkshopTitle");
                    break;

                case PageMode.ChooseActive:
                    mainTitleLbl.text = LocalizationManager.GetTranslation("ModBrowser_ChooseModsTitle");
                    break;
                default:
                    break;
            }
        }


        // The first visible tab is switched on in this order. When that changes its value, the
        // toggle fires its Click handler, which draws that tab.
        if (manageTabTgl.gameObject.activeSelf)
        {
            manageTabTgl.isOn = true;
        }
        else if (workshopTabTgl.gameObject.activeSelf)
        {
            workshopTabTgl.isOn = true;
        }
        else if (myModsTabTgl.gameObject.activeSelf)
        {
            myModsTabTgl.isOn = true;
        }

        currentSearchText = "";

        // The filter and sort indices are not reset, so the labels are refreshed to match whatever
        // values remain from before.
        RefreshAvailableFilterType();
        RefreshSortType();

        // With no results yet, RefreshPage shows placeholder counts, but the footer stays hidden
        // until a search returns results.
        footerPageInfoGrp.gameObject.SetActive(false);
        RefreshPage();

        emptyLbl.gameObject.SetActive(false);
        loadingLbl.gameObject.SetActive(false);

        modBrowserLocalModPanelUI.gameObject.SetActive(false);
        lastPublishedFileId = 0;


        // The base codex export is offered only in the editor.
        exportCodexBtn.gameObject.SetActive(Application.isEditor);

        return base.ProcessOpen(parameters);
    }

    protected override void OnOpenComplete()
    {
        base.OnOpenComplete();

        // A PlayerPrefs flag makes the mod info overlay open once, on the first visit. It is saved
        // at once so the flag survives a crash.
        if (PlayerPrefs.GetInt("HasSeenModInfo", 0) == 0)
        {
            WindowManager.instance.OpenWindowOverlay<ModInfoWindow>();
            PlayerPrefs.SetInt("HasSeenModInfo", 1);
            PlayerPrefs.Save();
        }

        // Draws the chosen tab again, because the toggle only fires when its value actually
        // changes.
        UpdateView();
    }

    /// <summary>
    /// Switches the visible groups and buttons to currentTabType and then fills the tab. Local and
    /// Workshop selections are cleared, but the ChooseActive selection id is kept.
    /// </summary>
    void UpdateView()
    {
        workshopHeaderGrp.SetActive(currentTabType == TabType.Workshop);
        myModsHeaderGrp.SetActive(currentTabType == TabType.MyMods);
        manageModsGrp.SetActive(currentTabType == TabType.ChooseActive);
        rowViewerGrp.SetActive(currentTabType != TabType.ChooseActive);

        modBrowserLocalModPanelUI.gameObject.SetActive(false);
        modBrowserWorkshopModPanelUI.gameObject.SetActive(false);
        selectedLocalId = "";
        selectedWorkshopFileId = 0;

        wikiBtn.gameObject.SetActive(currentTabType == TabType.ChooseActive || currentTabType == TabType.MyMods);
        discordBtn.gameObject.SetActive(currentTabType == TabType.MyMods);
        steamWorkshopBtn.gameObject.SetActive(currentTabType == TabType.Workshop);

        // The Workshop tab fills asynchronously through a query. The other tabs draw straight
        // away.
        if (currentTabType == TabType.Workshop)
        {
            DoSearch();
        }
        else
        {
            DrawMods();
        }
    }

    /// <summary>
    /// Starts a Workshop query for a page, defaulting to page 1, and shows the loading label. The
    /// old rows are cleared at once, and new ones are drawn when onSearchCompleted calls DrawMods.
    /// </summary>
    void DoSearch(uint pageIndex = 1)
    {
        currentPageIndex = pageIndex;
        RefreshPage();

        emptyLbl.gameObject.SetActive(false);
        loadingLbl.gameObject.SetActive(true);

        BuildSearchTags();

        ClearMods();

        // Only the Workshop tab sends a query, while the page index, labels and row clearing above
        // still apply on every tab.
        if (currentTabType == TabType.Workshop)
        {
            ResourceSingleton<WorkshopManager>.Instance.QueryAllItems(sortTypes[currentSortTypeIndex], pageIndex, currentSearchText, currentSearchTags);
        }
    }

    /// <summary>
    /// Every query is limited to items carrying the tag "Mod".
    /// </summary>
    void BuildSearchTags()
    {
        currentSearchTags.Clear();

        currentSearchTags.Add("Mod");
    }

    /// <summary>
    /// Returns to the Mods menu or the main menu when opened from those. From every other source
    /// the window just closes itself.
    /// </summary>
    void DoClose()
    {
        switch (sourceType)
        {
            case SourceType.ModsMenu:
                WindowManager.instance.OpenWindow<ModsMenuWindow>();
                break;
            case SourceType.MainMenu:
                WindowManager.instance.OpenWindow<MainMenuWindow>();
                break;
            case SourceType._None:
            case SourceType.Sandbox:
            case SourceType.RandomMap:
            case SourceType.NewScenario:
            case SourceType.MapEditor:
            case SourceType.InGame:
            case SourceType.Multiplayer:
                CloseSelf();
                break;
            default:
                break;
        }
    }

    protected override void OnRightClick()
    {
        DoClose();
    }

    /// <summary>
    /// Selects a Workshop search row and shows its details from the row's own data, with any
    /// metadata decoded by GetMetadata.
    /// </summary>
    void WorkshopModEntryDetails_onClick(ModBrowserWorkshopRowUI rowUI)
    {
        if (selectedWorkshopRowUI != null)
        {
            selectedWorkshopRowUI.Unselect();
        }

        selectedWorkshopRowUI = rowUI;
        selectedWorkshopFileId = rowUI.workshopModEntryDetails.m_nPublishedFileId.m_PublishedFileId;

        modBrowserLocalModPanelUI.gameObject.SetActive(false);
        modBrowserWorkshopModPanelUI.gameObject.SetActive(true);
        modBrowserWorkshopModPanelUI.Init(rowUI.workshopModEntryDetails, GetMetadata(rowUI.workshopModEntryDetails.m_nPublishedFileId.m_PublishedFileId));

        // Recorded here and reset to 0 in ProcessOpen.
        lastPublishedFileId = rowUI.workshopModEntryDetails.m_nPublishedFileId.m_PublishedFileId;
    }

    void UpdateView(TabType tabType)
    {
        currentTabType = tabType;
        UpdateView();
    }

    /// <summary>
    /// Returns null when the item has no metadata or the string is empty, so callers and panels
    /// must accept a null value.
    /// </summary>
    ModWorkshopMetaData GetMetadata(ulong id)
    {
        ModWorkshopMetaData data = null;

        if (ResourceSingleton<WorkshopManager>.Instance.TryGetMetadata(id, out string metadataStr) && !string.IsNullOrEmpty(metadataStr))
        {
            data = new ModWorkshopMetaData();
            data.DecodeFromStr(metadataStr);
        }

        return data;
    }

    /// <summary>
    /// Steps the filter by change. Outside the editor, landing on Core applies the same step again,
    /// because core rows are never drawn there. The label is updated, then the rows are redrawn.
    /// </summary>
    void ChangeAvailableFilterType(int change)
    {
        currentAvailableFilterType = EnumUtil.Change(currentAvailableFilterType, change);
        if (!Application.isEditor && currentAvailableFilterType == AvailableFilterType.Core)
        {
            currentAvailableFilterType = EnumUtil.Change(currentAvailableFilterType, change);
        }
        RefreshAvailableFilterType();

        DrawMods();
    }

    /// <summary>
    /// The Core label is fixed English text rather than a translation key, as it is only reachable
    /// in the editor.
    /// </summary>
    void RefreshAvailableFilterType()
    {
        switch (currentAvailableFilterType)
        {
            case AvailableFilterType.All:
                availableFilterTypeTxt.text = LocalizationManager.GetTranslation("ModBrowser_AvailableFilter_All");
                break;
            case AvailableFilterType.Workshop:
                availableFilterTypeTxt.text = LocalizationManager.GetTranslation("ModBrowser_AvailableFilter_WorkshopOnly");
                break;
            case AvailableFilterType.Local:
                availableFilterTypeTxt.text = LocalizationManager.GetTranslation("ModBrowser_AvailableFilter_LocalOnly");
                break;
            case AvailableFilterType.Core:
                availableFilterTypeTxt.text = "Core";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A new search text always restarts at page 1.
    /// </summary>
    void UpdateSearchText(string newSearchText)
    {
        currentSearchText = newSearchText;
        DoSearch();
    }

    /// <summary>
    /// Cycles the sort order and reruns the search from page 1. For example, with three sort types,
    /// index 2 plus 1 wraps to 0, and index 0 minus 1 wraps to 2.
    /// </summary>
    void ChangeSortType(int change)
    {
        currentSortTypeIndex += change;
        if (currentSortTypeIndex >= sortTypes.Count)
        {
            currentSortTypeIndex = 0;
        }
        else if (currentSortTypeIndex < 0)
        {
            currentSortTypeIndex = sortTypes.Count - 1;
        }

        DoSearch();
        RefreshSortType();
    }

    void RefreshSortType()
    {
        sortTypeLbl.text = Lexicon.GetName(sortTypes[currentSortTypeIndex]);
    }

    /// <summary>
    /// Moves by one page and reruns the search. The index is unsigned, so -1 is added as its
    /// wrapped value. From page 3 this gives 2, and from page 1 it gives 0, which the check below
    /// clamps back to 1.
    /// </summary>
    void ChangePageIndex(int change)
    {
        currentPageIndex += (uint)change;
        if (currentPageIndex < 1)
        {
            currentPageIndex = 1;
        }

        RefreshPage();
        DoSearch(currentPageIndex);
    }

    /// <summary>
    /// Fills the footer from the page index and the last result count. For example, 50 results per
    /// page, page 3 and 20 results give start 101 and end 120. The prev button is shown only past
    /// page 1.
    /// </summary>
    void RefreshPage()
    {
        uint currentResultsPerPage = ResourceSingleton<WorkshopManager>.Instance.GetSearchResultsPerPage();
        uint previousCount = currentResultsPerPage * (currentPageIndex - 1);

        pageStartCountLbl.text = (previousCount + 1).ToString();
        pageEndCountLbl.text = (previousCount + resultsCount).ToString();
        pageTotalCountLbl.text = ResourceSingleton<WorkshopManager>.Instance.GetTotalSearchResultCount().ToString();

        prevBtn.gameObject.SetActive(currentPageIndex > 1);
        nextBtn.gameObject.SetActive(isNextPageEnabled);
    }

    public void ClickClose()
    {
        DoClose();
    }

    /// <summary>
    /// Rescans the installed mods before redrawing, so new or removed mods appear.
    /// </summary>
    public void ClickRefresh()
    {
        ResourceSingleton<ModManager>.Instance.RefreshMods();
        UpdateView(currentTabType);
    }

    /// <summary>
    /// Toggles fire both when turning on and when turning off. Only the one being turned on
    /// switches the tab.
    /// </summary>
    public void ClickAvailable(bool isOn)
    {
        if (isOn)
        {
            UpdateView(TabType.ChooseActive);
        }
    }

    public void ClickWorkshop(bool isOn)
    {
        if (isOn)
        {
            UpdateView(TabType.Workshop);
        }
    }

    public void ClickMyMods(bool isOn)
    {
        if (isOn)
        {
            UpdateView(TabType.MyMods);
        }
    }

    public void OnEndEditSearchText(string val)
    {
        UpdateSearchText(val);
    }

    public void ClickIncreaseAvailableFilterType()
    {
        ChangeAvailableFilterType(1);
    }
    public void ClickDecreaseAvailableFilterType()
    {
        ChangeAvailableFilterType(-1);
    }

    public void ClickIncreaseSortType()
    {
        ChangeSortType(1);
    }

    public void ClickDecreaseSortType()
    {
        ChangeSortType(-1);
    }

    public void ClickIncreasePageIndex()
    {
        ChangePageIndex(1);
    }

    public void ClickDecreasePageIndex()
    {
        ChangePageIndex(-1);
    }

    /// <summary>
    /// Builds a fresh Codex, writes its defaults out as JSON and confirms with an alert.
    /// </summary>
    public void ClickExportBaseCodex()
    {
        var codex = new Codex();
        codex.Init();

        codex.ExportDefaultToJson();

        WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams()
        {
            message = "Base codex exported!",
        });
    }

    public void ClickWiki()
    {
        CoreManager.instance.OpenWiki();
    }

    public void ClickDiscord()
    {
        CoreManager.instance.OpenDiscord();
    }

    /// <summary>
    /// Opens the game's Workshop page in the Steam overlay's web browser.
    /// </summary>
    public void ClickSteamWorkshop()
    {
        SteamFriends.ActivateGameOverlayToWebPage("https://steamcommunity.com/app/YOUR_STEAM_APP_ID/workshop/");
    }

    public void ClickHelp()
    {
        WindowManager.instance.OpenWindowOverlay<ModInfoWindow>();
    }

    /// <summary>
    /// Passed to the window when it opens. activeModIds is kept by reference, so the opener sees
    /// every toggle made in the window, and null switches to the saved per-source selections.
    /// </summary>
    public class ModBrowserWindowParams : WindowParams
    {
        public SourceType sourceType;
        public PageMode pageMode;
        public List<string> activeModIds;
    }
}

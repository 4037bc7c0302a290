/*
 * Shows Steam Workshop maps either as a paged, filtered list or as a fixed featured set, and
 * starts the one the player picks. Filter state is kept in fields: search text, player-count tag,
 * sort order, list type and page. Each filter change calls DoSearch, which sends a query through
 * WorkshopManager. When the manager raises onSearchCompleted, DrawMaps rebuilds the pooled rows
 * from its cached results. Choosing a row or featured item fills scenarioBrowserPanel, whose play
 * event may wait on a child-download overlay and then closes the window with DoPlay as the close
 * action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Steamworks;
using UnityEngine.UI;
using MiroRix.UI;

public class ScenarioBrowserWindow : ProjectRomeWindow
{

    // - enum + sub-classes

    public enum SearchType { All, Favourites, Subscribed, Featured }


    // - fields

    public Transform contents;
    public TextMeshProUGUI emptyLbl;
    public TextMeshProUGUI loadingLbl;

    public GameObject featuredGrp;
    public ScenarioBrowserFeaturedItemUI[] featuredItemUIs;
    
    public GameObject scrollListGrp;
    
    public GameObject headerGrp;
    [Header("Player Count")]
    public TextMeshProUGUI playerCountLbl;
    public GameObject playerCountCombatIconImg;

    [Header("Sort Type")]
    public TextMeshProUGUI sortTypeLbl;

    [Header("Footer")]
    public GameObject footerPageInfoGrp;

    public TextMeshProUGUI pageStartCountLbl;
    public TextMeshProUGUI pageEndCountLbl;
    public TextMeshProUGUI pageTotalCountLbl;

    public Button prevBtn;
    public Button nextBtn;
    
    public ScenarioBrowserPanel scenarioBrowserPanel;
    
    private List<ScenarioBrowserRowUI> rows = new List<ScenarioBrowserRowUI>();
    /// <summary>
    /// Id of the scenario last shown in the panel; 0 means none. DrawMaps reselects the row with
    /// this id after each rebuild.
    /// </summary>
    private ulong lastPublishedFileId = 0;
    /// <summary>
    /// Set by subscribe events so that the redraw runs once, on the next Update.
    /// </summary>
    private bool refreshNextFrame = false;

    private string currentSearchText = "";
    private List<string> currentSearchTags = new List<string>();
    private SearchType currentSearchType = SearchType.All;
    /// <summary>
    /// Cycles from 0 to maxPlayerCount. 0 adds no tag, 1 adds "Peaceful", and anything higher adds
    /// "Military".
    /// </summary>
    private int currentPlayerCount = 0;
    private int maxPlayerCount = 2;

    /// <summary>
    /// One-based page number; ChangePageIndex keeps it at 1 or more.
    /// </summary>
    private uint currentPageIndex = 1;
    private bool isNextPageEnabled = false;
    /// <summary>
    /// Count of results on the last drawn page, including rows DrawMaps hides. RefreshPage uses it
    /// for the end label.
    /// </summary>
    private int resultsCount;
    
    /// <summary>
    /// ChangeSortType wraps through this order. Only the All search type applies the sort.
    /// </summary>
    private List<EUGCQuery> sortTypes = new List<EUGCQuery>()
        { EUGCQuery.k_EUGCQuery_RankedByPublicationDate, EUGCQuery.k_EUGCQuery_RankedByTotalUniqueSubscriptions, EUGCQuery.k_EUGCQuery_RankedByVote };

    private int currentSortTypeIndex = 0;

    
    // - functions
    
    private void ClearMaps ()
    {
        // Sends every pooled row back to the pool, then empties rows so no index refers to a
        // recycled object.
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<ScenarioBrowserRowUI>();
        rows.Clear();
    }

    private void DrawMaps()
    {
        ClearMaps();

        // Reads the manager's cached result page; no new query is made here.
        List<SteamUGCDetails_t> publishedItems = ResourceSingleton<WorkshopManager>.Instance.GetSearchResults();

        resultsCount = publishedItems.Count;

        isNextPageEnabled = ResourceSingleton<WorkshopManager>.Instance.HasNextPage();

        // Runs only after resultsCount and isNextPageEnabled are updated, so the labels and the
        // next button match this page.
        RefreshPage();

        footerPageInfoGrp.SetActive( publishedItems.Count != 0 );
        
        emptyLbl.gameObject.SetActive( publishedItems.Count == 0 );
        loadingLbl.gameObject.SetActive( false );
        
        // Counts only the rows actually added, so a row's index equals its position in rows.
        // ScenarioButton_onClick depends on that.
        int index = 0;

        foreach( SteamUGCDetails_t scenarioDetails in publishedItems )
        {
            ScenarioGameMetadata scenarioMetadata = GetMetadata( scenarioDetails.m_nPublishedFileId.m_PublishedFileId );

            // Items with no metadata are shown. Items whose bundle version is above the game's are
            // skipped: with a game bundle version of 5, an item at 5 is listed and one at 6 is
            // not.
            if ( scenarioMetadata == null || scenarioMetadata.bundleVersion <= ResourceSingleton<ProjectRomeSettings>.Instance.bundleVersion ) 
            {
                ScenarioBrowserRowUI scenarioRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<ScenarioBrowserRowUI>();
                scenarioRowUI.Init( index, scenarioDetails, scenarioMetadata );
                scenarioRowUI.onSelect += ScenarioButton_onClick;
                scenarioRowUI.Activate( contents, true );
                // Keeps the on-screen order the same as the result order, even for rows taken back
                // from the pool.
                scenarioRowUI.transform.SetAsLastSibling();

                rows.Add(scenarioRowUI);
                
                ++index;
            }
        }

        // The panel is hidden after a rebuild; the loop below only marks the matching row as
        // selected.
        scenarioBrowserPanel.gameObject.SetActive(false);
        
        foreach (ScenarioBrowserRowUI scenarioRowUI in rows)
        {
            if (scenarioRowUI.scenarioDetails.m_nPublishedFileId.m_PublishedFileId == lastPublishedFileId)
            {
                scenarioRowUI.Set(true);
            }
        }
    }

    /// <summary>
    /// Returns null when WorkshopManager has no metadata for the id or the string is empty.
    /// DrawMaps treats null as playable on any version.
    /// </summary>
    private ScenarioGameMetadata GetMetadata(ulong id)
    {
        ScenarioGameMetadata scenarioMetadata = null;
        string metadata;
        bool foundMetadata = ResourceSingleton<WorkshopManager>.Instance.TryGetMetadata(id, out metadata);

        if (foundMetadata && !string.IsNullOrEmpty(metadata))
        {
            scenarioMetadata = new ScenarioGameMetadata();
            scenarioMetadata.DecodeFromStr(metadata);
        }
        
        return scenarioMetadata;
    }


    protected override void Enable()
    {
        // Every handler attached here is detached in Disable, so repeated open and close cycles do
        // not stack handlers.
        base.Enable();

        WorkshopManager.onSearchCompleted += OnSearchCompleted;
        WorkshopManager.onSubscribeEvent += OnSubscribeEvent;
        WorkshopManager.onUnsubscribeEvent += OnSubscribeEvent;

        scenarioBrowserPanel.onPlayScenario += ScenarioPanel_onPlay;

        foreach (ScenarioBrowserFeaturedItemUI featuredItemUI in featuredItemUIs)
        {
            featuredItemUI.Enable();
            featuredItemUI.onClick += FeaturedItemUIOnonClick;
        }
        
        scenarioBrowserPanel.Enable();
    }

    protected override void Disable()
    {
        base.Disable();

        WorkshopManager.onSearchCompleted -= OnSearchCompleted;
        WorkshopManager.onSubscribeEvent -= OnSubscribeEvent;
        WorkshopManager.onUnsubscribeEvent -= OnSubscribeEvent;

        scenarioBrowserPanel.onPlayScenario -= ScenarioPanel_onPlay;
        
        foreach (ScenarioBrowserFeaturedItemUI featuredItemUI in featuredItemUIs)
        {
            featuredItemUI.Disable();
            featuredItemUI.onClick -= FeaturedItemUIOnonClick;
        }
        
        scenarioBrowserPanel.Disable();
    }

    private void FeaturedItemUIOnonClick(SteamUGCDetails_t scenarioDetails)
    {
        scenarioBrowserPanel.gameObject.SetActive(true);
        scenarioBrowserPanel.SetupForScenarioDetails(scenarioDetails);
        lastPublishedFileId = scenarioDetails.m_nPublishedFileId.m_PublishedFileId;
    }

    /// <summary>
    /// Redraws at most once per frame, however many subscribe events arrived since the last one.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        
        if( refreshNextFrame )
        {
            DrawMaps();
            refreshNextFrame = false;
        }
    }

    private void OnSearchCompleted()
    {
        DrawMaps();
    }

    /// <summary>
    /// The id is ignored. The redraw reuses the current result list and sends no new query.
    /// Featured mode shows no list, so nothing is flagged.
    /// </summary>
    private void OnSubscribeEvent(ulong id)
    {
        if (currentSearchType == SearchType.Featured)
        {
            return;
        }
        
        refreshNextFrame = true;
    }

    public override void FinaliseDestroy()
    {
        // Rows go back to the pool and the panel is cleared before the base teardown.
        ClearMaps();
        scenarioBrowserPanel.Clear();
        
        base.FinaliseDestroy();
    }

    /// <summary>
    /// Has no yield, so the body runs in full when called and hands back the base enumerator. It
    /// resets the view to Featured with no selection and the loading label shown.
    /// </summary>
    protected override IEnumerator ProcessOpen(WindowParams parameters)
    {
        currentSearchText = "";
        RefreshPlayerCount();
        RefreshSortType();
        UpdateSearchType(SearchType.Featured);
        RefreshPage();

        emptyLbl.gameObject.SetActive(false);
        loadingLbl.gameObject.SetActive(true);
        scenarioBrowserPanel.gameObject.SetActive(false);
        lastPublishedFileId = 0;

        ResourceSingleton<ScenarioManager>.Instance.RefreshScenarios( ScenarioGame.Type.Workshop );

        return base.ProcessOpen(parameters);
    }

    protected override void OnOpenComplete()
    {
        // In Featured mode DoSearch only clears rows and shows the loading label; it sends no
        // query.
        base.OnOpenComplete();
        
        DoSearch();
    }


    /// <summary>
    /// Shared entry point for every filter change. It sets the page, updates the labels, rebuilds
    /// the tags and clears the old rows. The rows are redrawn later, when onSearchCompleted fires.
    /// </summary>
    private void DoSearch( uint pageIndex = 1 )
    {
        currentPageIndex = pageIndex;
        // resultsCount still holds the previous page's count at this point, so the end label is
        // provisional until DrawMaps runs.
        RefreshPage();

        emptyLbl.gameObject.SetActive(false);
        loadingLbl.gameObject.SetActive(true);

        BuildSearchTags();
        ClearMaps();
        
        // Text search and sort order apply only to All; Favourites and Subscribed pass just page
        // and tags. Featured matches no branch.
        if (currentSearchType == SearchType.All)
        {
            EUGCQuery searchType = sortTypes[currentSortTypeIndex];
            ResourceSingleton<WorkshopManager>.Instance.QueryAllItems(searchType, pageIndex, currentSearchText, currentSearchTags);
        }
        else if (currentSearchType == SearchType.Favourites)
        {
            ResourceSingleton<WorkshopManager>.Instance.QueryUserListType(EUserUGCList.k_EUserUGCList_Favorited, pageIndex, currentSearchTags);
        }
        else if (currentSearchType == SearchType.Subscribed)
        {
            ResourceSingleton<WorkshopManager>.Instance.QueryUserListType(EUserUGCList.k_EUserUGCList_Subscribed, pageIndex, currentSearchTags);
        }
    }

    private void BuildSearchTags()
    {
        // Rebuilt on every search. With currentPlayerCount 2 the tags become "Map" and "Military";
        // with 0 they are just "Map".
        currentSearchTags.Clear();
        currentSearchTags.Add("Map");
        
        if (currentPlayerCount == 1)
        {
            currentSearchTags.Add("Peaceful");
        }
        else if (currentPlayerCount > 1)
        {
            currentSearchTags.Add("Military");
        }
    }

    private void DoClose()
    {
        // Closing means opening the main menu window, and the right-click handler uses the same
        // path.
        WindowManager.instance.OpenWindow<MainMenuWindow>();
    }

    protected override void OnRightClick()
    {
        DoClose();
    }


    // - events
    
    private void ScenarioButton_onClick(int index, SteamUGCDetails_t scenarioDetails)
    {
        for (int i = 0; i < rows.Count; i++)
        {
            if (i != index)
            {
                rows[i].Set(false);
            }
        }

        scenarioBrowserPanel.gameObject.SetActive(true);
        scenarioBrowserPanel.SetupForScenarioDetails(scenarioDetails);

        lastPublishedFileId = scenarioDetails.m_nPublishedFileId.m_PublishedFileId;
    }
    
    /// <summary>
    /// Plays only if a workshop scenario file with the same published id exists; with no match the
    /// click does nothing. The break below stops after the first match.
    /// </summary>
    private void ScenarioPanel_onPlay(SteamUGCDetails_t scenarioDetails, ScenarioDifficulty scenarioDifficulty)
    {
        foreach (ScenarioFile scenarioFile in ResourceSingleton<ScenarioManager>.Instance.GetWorkshopScenarioFiles())
        {
            if (scenarioFile.publishedFileId == scenarioDetails.m_nPublishedFileId.m_PublishedFileId )
            {
                bool hasChildDownloadPending = false;
                List<ulong> childrenFileIds;
                bool hasChildren = ResourceSingleton<WorkshopManager>.Instance.TryGetChildren(scenarioFile.publishedFileId, out childrenFileIds);

                if (hasChildren)
                {
                    foreach (var childFileId in childrenFileIds)
                    {
                        
                        bool isSubscribed = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(childFileId, EItemState.k_EItemStateSubscribed);
                        bool isInstalled = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(childFileId, EItemState.k_EItemStateInstalled);
                        bool hasPendingUpdate = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(childFileId, EItemState.k_EItemStateNeedsUpdate);

                        // One child that is unsubscribed, not installed, or flagged as needing an
                        // update is enough to require the download overlay.
                        if ((!isSubscribed || !isInstalled) || hasPendingUpdate)
                        {
                            hasChildDownloadPending = true;
                            break;
                        }
                    }
                }

                if (hasChildDownloadPending)
                {
                    WindowManager.instance.OpenWindowOverlay<DownloadingWorkshopItemChildrenWindow>(new DownloadingWorkshopItemChildrenWindowParams()
                    {
                        publishedFileId = scenarioFile.publishedFileId,
                        childrenFileIds = childrenFileIds,
                        completeFunc = delegate(bool wasSuccessful)
                        {
                            // A failed or cancelled download leaves this window open and does not
                            // play.
                            if (wasSuccessful)
                            {
                                // Play is deferred into the close function, so it runs only after
                                // this window has closed.
                                SetCloseFunc(() => DoPlay(scenarioFile, scenarioDifficulty));
                                CloseSelf();
                            }
                        }
                    });
                }
                else
                {
                    SetCloseFunc(() => DoPlay(scenarioFile, scenarioDifficulty));
                    CloseSelf();
                }

                break;
            }
        }
    }

    /// <summary>
    /// Loads the scenario and starts it only when its bundle is valid; otherwise the player sees an
    /// alert asking for a newer game version.
    /// </summary>
    private void DoPlay(ScenarioFile scenarioFile, ScenarioDifficulty scenarioDifficulty)
    {
        Debug.LogFormat("DoPlay() - scenarioFile: {0}", scenarioFile);
        
        ScenarioGame scenarioGame = ResourceSingleton<ScenarioManager>.Instance.LoadScenarioGame( scenarioFile );

        if (scenarioGame.isValidBundle)
        {
            CoreManager.instance.PlayScenario( scenarioGame, scenarioDifficulty, false, scenarioFile.rootDirectory, scenarioFile.publishedFileId);
            // The achievement is recorded only when the game actually starts.
            ProjectRomeUser.me.RegisterAchievement(AchievementID.PLAY_A_WORKSHOP_MAP, -1);
        }
        else
        {
			WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams() { message = "This map requires a newer version of The Colonists! Check Steam for the latest version.", showBackgroundFade = true });
        }
    }

    // - buttons

    private void UpdateSearchType( SearchType newSearchType )
    {
        Debug.LogFormat("UpdateSearchType - newSearchType: {0}", newSearchType);
        
        currentSearchType = newSearchType;
        
        headerGrp.SetActive(currentSearchType != SearchType.Featured);
        featuredGrp.SetActive(currentSearchType == SearchType.Featured);
        scrollListGrp.SetActive(currentSearchType != SearchType.Featured);
        footerPageInfoGrp.SetActive(currentSearchType != SearchType.Featured);

        if (currentSearchType != SearchType.Featured)
        {
            DoSearch();
        }
        else
        {
            RefreshFeatured();
        }
    }

    /// <summary>
    /// Fills slot i from the i-th configured id. Slots past the end of that array, or all slots
    /// when it is null, are left as they were.
    /// </summary>
    private void RefreshFeatured()
    {
        for (int i = 0; i < featuredItemUIs.Length; i++)
        {
            ScenarioBrowserFeaturedItemUI featuredItemUI = featuredItemUIs[i];

            if (ResourceSingleton<ProjectRomeSettings>.Instance.featuredWorkshopMapIds != null &&
                i < ResourceSingleton<ProjectRomeSettings>.Instance.featuredWorkshopMapIds.Length)
            {
                featuredItemUI.Init(ResourceSingleton<ProjectRomeSettings>.Instance.featuredWorkshopMapIds[i]);
            }
        }
    }

    private void UpdateSearchText( string newSearchText )
    {
        currentSearchText = newSearchText;
        DoSearch(1);
    }

    /// <summary>
    /// Wraps both ways: 2 + 1 = 3 is above the maximum and becomes 0, while 0 - 1 = -1 becomes 2.
    /// Any change restarts at page 1.
    /// </summary>
    private void ChangePlayerCount( int change )
    {
        currentPlayerCount += change;

        if ( currentPlayerCount > maxPlayerCount )
        {
            currentPlayerCount = 0;
        }
        else if ( currentPlayerCount < 0 )
        {
            currentPlayerCount = maxPlayerCount;
        }
        
        DoSearch(1);
        RefreshPlayerCount();
    }
    
    private void RefreshPlayerCount()
    {
        playerCountCombatIconImg.SetActive( currentPlayerCount > 1 );
        
        if (currentPlayerCount == 0)
        {
            playerCountLbl.text =
                I2.Loc.LocalizationManager.GetTranslation("ScenarioBrowser_FilterPlayers_0");
        }
        else if (currentPlayerCount == 1)
        {
            playerCountLbl.text =
                I2.Loc.LocalizationManager.GetTranslation("ScenarioBrowser_FilterPlayers_1");
        }
        else
        {
            playerCountLbl.text =
                I2.Loc.LocalizationManager.GetTranslation("ScenarioBrowser_FilterPlayers_2");
        }
    }

    /// <summary>
    /// With three sort types, index 2 + 1 wraps to 0 and 0 - 1 wraps to 2. The search restarts at
    /// page 1.
    /// </summary>
    private void ChangeSortType( int change )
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
        
        DoSearch(1);
        RefreshSortType();
    }
    
    private void RefreshSortType()
    {
        sortTypeLbl.text = Lexicon.GetName(sortTypes[currentSortTypeIndex]);
    }
    
    /// <summary>
    /// The sum is computed as a signed long before the cast, so page 1 minus 1 gives 0 and is
    /// clamped back to 1. There is no upper clamp; only isNextPageEnabled limits forward paging
    /// through nextBtn.
    /// </summary>
    private void ChangePageIndex( int change )
    {
        currentPageIndex = (uint)(currentPageIndex + change);

        if (currentPageIndex < 1)
        {
            currentPageIndex = 1;
        }
        
        RefreshPage();
        DoSearch( currentPageIndex );
    }

    /// <summary>
    /// Builds the range labels from the page size. With 50 items per page, page 3 and 37 results,
    /// the labels read 101 and 137 of the manager's total.
    /// </summary>
    private void RefreshPage()
    {
        uint itemsPerPage = ResourceSingleton<WorkshopManager>.Instance.GetSearchResultsPerPage();
        uint resultStartIndex = itemsPerPage * (currentPageIndex - 1);
        pageStartCountLbl.text = ( resultStartIndex + 1).ToString();
        pageEndCountLbl.text = (resultStartIndex + resultsCount).ToString();

        uint totalSearchResultCount = ResourceSingleton<WorkshopManager>.Instance.GetTotalSearchResultCount();
        
        pageTotalCountLbl.text = totalSearchResultCount.ToString();

        // prevBtn is shown past page 1, and nextBtn only when the last drawn results report a next
        // page.
        prevBtn.gameObject.SetActive( currentPageIndex > 1 );
        
        nextBtn.gameObject.SetActive( isNextPageEnabled );
    }
    
    public void ClickClose()
    {
        DoClose();
    }

    public void ClickRefresh()
    {
        DoSearch();
    }

    /// <summary>
    /// These are wired to toggles. Calls with false are ignored, so only the newly set search type
    /// triggers a change.
    /// </summary>
    public void SetSearchType_All( bool set )
    {
        if( set )
        {
            UpdateSearchType( SearchType.All );
        }
    }

    public void SetSearchType_Featured( bool set )
    {
        if( set )
        {
            UpdateSearchType( SearchType.Featured );
        }
    }
    
    public void SetSearchType_Favourites( bool set )
    {
        if( set )
        {
            UpdateSearchType( SearchType.Favourites );
        }
    }
    
    public void SetSearchType_Subscribed( bool set )
    {
        if( set )
        {
            UpdateSearchType( SearchType.Subscribed );
        }
    }

    public void OnEndEditSearchText( string val )
    {
        UpdateSearchText( val );
    }

    public void ClickIncreasePlayerCount()
    {
        ChangePlayerCount( 1 );
    }

    public void ClickDecreasePlayerCount()
    {
        ChangePlayerCount( -1 );
    }

    public void ClickIncreaseSortType()
    {
        ChangeSortType( 1 );
    }

    public void ClickDecreaseSortType()
    {
        ChangeSortType( -1 );
    }

    public void ClickIncreasePageIndex()
    {
        ChangePageIndex( 1 );
    }
    
    public void ClickDecreasePageIndex()
    {
        ChangePageIndex( -1 );
    }

    public void ClickOpenSteamWorkshop()
    {
        SteamFriends.ActivateGameOverlayToWebPage("https://steamcommunity.com/app/YOUR_STEAM_APP_ID/workshop/");
    }
}

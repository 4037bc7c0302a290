/*
 * Drives the detail view of one Workshop scenario. It shows the title, preview, tags-derived
 * player count, victory conditions, votes, favourite state and a leaderboard, and offers
 * subscribe, vote and play actions. SetupForScenarioDetails fills the view and fires asynchronous
 * workshop-manager requests. Their answers come back through static events that Enable subscribes
 * to and Disable removes. Update polls the item's subscription and download state every frame,
 * starts downloads that are needed and decides which play controls appear. Victory-condition rows
 * and ranking entries come from a shared asset pool and are returned by the Clear methods.
 */
using System;
using System.Collections.Generic;
using MiroRix.UI;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioBrowserPanel : MonoBehaviour
{
    /// <summary>
    /// Chooses what SetPanelMode writes into the description text.
    /// </summary>
    private enum PanelMode
    {
        Description,
        Settings,
        ChangeNotes
    }

    /// <summary>
    /// Raised with the chosen difficulty; the panel does not start the scenario itself.
    /// </summary>
    public event Action<SteamUGCDetails_t, ScenarioDifficulty> onPlayScenario;

    public SteamUGCDetails_t scenarioDetails { get; private set; }

    public RawImage previewImg;

    public TextMeshProUGUI nameText;

    public TextMeshProUGUI dateUpdatedText;

    public TextMeshProUGUI authorText;

    public TextMeshProUGUI playerCountLbl;

    public GameObject playerCountCombatGrp;

    public GameObject dlc1RequiredBodyGrp;

    public Transform victoryRowHolderTfm;

    public GameObject emptyVictoryConditionsGrp;

    public TextMeshProUGUI descriptionText;

    public TextMeshProUGUI progressText;

    public Image progressBarFill;

    public GameObject subscribeButtonGameObject;

    public GameObject unsuscribeButtonGameObject;

    public GameObject downloadingRootGameObject;

    public GameObject playButtonGameObject;

    public GameObject playDifficultyGameObject;

    public GameObject dlc1RequiredPlayGrp;

    public Image[] ratingFills;

    public TextMeshProUGUI votesText;

    public Image voteUpImage;

    public Image voteDownImage;

    public Image favouriteToggleFill;

    public TextMeshProUGUI favouriteText;

    [Header("Rankings")]
    public GameObject rankingsGrp;

    public GameObject rankingsMyRankingGrp;

    public TextMeshProUGUI rankingsMyRankingRankLbl;

    public TextMeshProUGUI rankingsMyRankingNameLbl;

    public TextMeshProUGUI rankingsMyRankingScoreLbl;

    public GameObject rankingsLoadingGrp;

    public ScrollRect mainContentScr;

    public Transform rankingsHolderTfm;

    /// <summary>
    /// Only written by SetPanelMode and never read back.
    /// </summary>
    private PanelMode panelMode;

    /// <summary>
    /// 0 when neither tag is present, 1 for "Peaceful" and 2 for "Military"; it picks between the
    /// single play button and the difficulty picker.
    /// </summary>
    private int playerCount;

    /// <summary>
    /// Null until the first PopulateVictoryConditions, which is why RefreshState checks it before
    /// reading the DLC flag.
    /// </summary>
    private ScenarioGameMetadata metaData;

    /// <summary>
    /// Pooled rows are tracked here so they can be handed back to the pool before a rebuild or on
    /// Clear.
    /// </summary>
    private List<ScenarioManagerPanelVictoryConditionRowUI> victoryConditionRowUIs = new List<ScenarioManagerPanelVictoryConditionRowUI>();

    private List<ScenarioManagerPanelModDependencyRowUI> dependencyRowUIs = new List<ScenarioManagerPanelModDependencyRowUI>();

    /// <summary>
    /// Resets every part of the view for a new scenario and sends the vote, item and favourite
    /// queries, whose answers arrive later through the events hooked up in Enable.
    /// </summary>
    public void SetupForScenarioDetails(SteamUGCDetails_t scenarioDetails)
    {
        this.scenarioDetails = scenarioDetails;
        TryShowPreviewImage();
        nameText.text = scenarioDetails.m_rgchTitle;
        playerCount = 0;
        // The last matching tag wins: "Military,Peaceful" gives 1. The comparison is exact, so "
        // Peaceful" with a leading space does not match.
        string[] tags = scenarioDetails.m_rgchTags.Split(',');
        for (int i = 0; i < tags.Length; i++)
        {
            if (tags[i] == "Peaceful")
            {
                playerCount = 1;
            }
            else if (tags[i] == "Military")
            {
                playerCount = 2;
            }
        }
        PopulateScenarioInfo();
        // Both player-count elements are hidden first, so a scenario with neither tag shows no
        // count.
        playerCountLbl.gameObject.SetActive(value: false);
        playerCountCombatGrp.SetActive(value: false);
        if (playerCount == 1)
        {
            playerCountLbl.text = "1 Player";
            playerCountLbl.gameObject.SetActive(value: true);
        }
        else if (playerCount > 1)
        {
            playerCountLbl.text = "2+ Players";
            playerCountCombatGrp.SetActive(value: true);
            playerCountLbl.gameObject.SetActive(value: true);
        }
        descriptionText.text = scenarioDetails.m_rgchDescription;
        // m_rtimeUpdated is seconds since the Unix epoch in UTC; 86400 gives 2 Jan 1970 00:00:00.
        // The text stays in UTC and uses the current culture's formats.
        DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        dateTime = dateTime.AddSeconds(scenarioDetails.m_rtimeUpdated);
        dateUpdatedText.text = dateTime.ToShortDateString() + " " + dateTime.ToLongTimeString();
        RefreshAuthorName();
        // Vote marks stay hidden until GetUserItemVote answers through OnScenarioRated.
        voteDownImage.gameObject.SetActive(value: false);
        voteUpImage.gameObject.SetActive(value: false);
        ResourceSingleton<WorkshopManager>.Instance.QueryItem(this.scenarioDetails.m_nPublishedFileId);
        ResourceSingleton<WorkshopManager>.Instance.GetUserItemVote(this.scenarioDetails.m_nPublishedFileId.m_PublishedFileId);
        ResourceSingleton<WorkshopManager>.Instance.QueryFavourites();
        // The leaderboard is closed for each new scenario.
        rankingsGrp.SetActive(value: false);
        // Runs once here so the buttons are right before the next Update.
        RefreshState();
    }

    private void TryShowPreviewImage()
    {
        // Assigns whatever the manager returns; the preview-loaded handler calls this again once
        // the image exists.
        previewImg.texture = ResourceSingleton<WorkshopManager>.Instance.GetPreviewImage(scenarioDetails.m_nPublishedFileId);
    }

    /// <summary>
    /// Runs at setup and again after the item query completes, so the rows are rebuilt from the
    /// newer metadata.
    /// </summary>
    private void PopulateScenarioInfo()
    {
        PopulateMapDependencies();
        PopulateVictoryConditions();
        descriptionText.text = scenarioDetails.m_rgchDescription;
    }

    /// <summary>
    /// Hands each row back to the pool, last first, then empties the list so no row is tracked
    /// twice.
    /// </summary>
    private void ClearMapDependenciesRows()
    {
        int i = dependencyRowUIs.Count;
        while (i-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(dependencyRowUIs[i]);
        }
        dependencyRowUIs.Clear();
    }

    /// <summary>
    /// Only removes old dependency rows; no new rows are created.
    /// </summary>
    private void PopulateMapDependencies()
    {
        ClearMapDependenciesRows();
    }

    private void ClearVictoryConditionRows()
    {
        int i = victoryConditionRowUIs.Count;
        while (i-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(victoryConditionRowUIs[i]);
        }
        victoryConditionRowUIs.Clear();
    }

    /// <summary>
    /// Rebuilds the victory rows from the item's metadata string. An empty or null string leaves a
    /// default ScenarioGameMetadata, so the DLC flag and the lists keep their default values.
    /// </summary>
    private void PopulateVictoryConditions()
    {
        ClearVictoryConditionRows();
        string metadata = ResourceSingleton<WorkshopManager>.Instance.GetMetadata(scenarioDetails.m_nPublishedFileId.m_PublishedFileId);
        metaData = new ScenarioGameMetadata();
        if (!string.IsNullOrEmpty(metadata))
        {
            metaData.DecodeFromStr(metadata);
        }
        dlc1RequiredBodyGrp.SetActive(metaData.needsDLC1);
        Debug.LogFormat("metaData: {0}", metaData);
        // With bundleVersion at or above 1128 and at least one entry, the rows come from
        // victoryConditionStrs with their descriptions. Otherwise they come from victoryConditions
        // with empty descriptions. For example, bundleVersion 1200 with no strs entries uses the
        // second list.
        if (metaData.bundleVersion >= 1128 && metaData.victoryConditionStrs.Count > 0)
        {
            for (int i = 0; i < metaData.victoryConditionStrs.Count; i++)
            {
                ScenarioManagerPanelVictoryConditionRowUI scenarioManagerPanelVictoryConditionRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<ScenarioManagerPanelVictoryConditionRowUI>();
                scenarioManagerPanelVictoryConditionRowUI.Init(metaData.victoryConditionStrs[i].victoryConditionInfo, metaData.victoryConditionStrs[i].description);
                scenarioManagerPanelVictoryConditionRowUI.Activate(victoryRowHolderTfm);
                victoryConditionRowUIs.Add(scenarioManagerPanelVictoryConditionRowUI);
            }
        }
        else
        {
            for (int j = 0; j < metaData.victoryConditions.Count; j++)
            {
                ScenarioManagerPanelVictoryConditionRowUI scenarioManagerPanelVictoryConditionRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<ScenarioManagerPanelVictoryConditionRowUI>();
                scenarioManagerPanelVictoryConditionRowUI.Init(metaData.victoryConditions[j], "");
                scenarioManagerPanelVictoryConditionRowUI.Activate(victoryRowHolderTfm);
                victoryConditionRowUIs.Add(scenarioManagerPanelVictoryConditionRowUI);
            }
        }
        // The placeholder appears only when neither list produced a row.
        emptyVictoryConditionsGrp.SetActive(victoryConditionRowUIs.Count == 0);
    }

    private void OnPersonaStateChange(PersonaStateChange_t pCallback)
    {
        authorText.text = SteamFriends.GetFriendPersonaName(new CSteamID(scenarioDetails.m_ulSteamIDOwner));
    }

    /// <summary>
    /// Polling keeps subscription, download and favourite state current with no event for them
    /// here.
    /// </summary>
    private void Update()
    {
        RefreshState();
    }

    /// <summary>
    /// Recomputes the subscribe, unsubscribe, play and download controls from the manager's
    /// item-state flags on each call.
    /// </summary>
    private void RefreshState()
    {
        downloadingRootGameObject.gameObject.SetActive(value: false);
        bool isSubscribed = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(scenarioDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateSubscribed);
        dlc1RequiredPlayGrp.SetActive(value: false);
        bool canPlay = true;
        bool canSubscribe = true;
        // Without DLC1, a scenario that needs it hides both Play and Subscribe. Unsubscribe still
        // shows if the user is already subscribed.
        if (metaData != null && metaData.needsDLC1 && !ProjectRomeUser.me.HasDLC1())
        {
            canPlay = (canSubscribe = false);
            dlc1RequiredPlayGrp.SetActive(value: true);
        }
        if (isSubscribed)
        {
            unsuscribeButtonGameObject.gameObject.SetActive(value: true);
            subscribeButtonGameObject.gameObject.SetActive(value: false);
        }
        else
        {
            subscribeButtonGameObject.gameObject.SetActive(canSubscribe);
            unsuscribeButtonGameObject.gameObject.SetActive(value: false);
        }
        bool isInstalled = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(scenarioDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateInstalled);
        bool needsUpdate = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(scenarioDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateNeedsUpdate);
        // Playing needs DLC access, a subscription and an installed copy. A count of 1 shows one
        // button and 2 shows the difficulty picker. A count of 0 shows neither.
        playButtonGameObject.gameObject.SetActive(canPlay & isInstalled & isSubscribed && playerCount == 1);
        playDifficultyGameObject.gameObject.SetActive(canPlay & isInstalled & isSubscribed && playerCount > 1);
        bool isDownloading = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(scenarioDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateDownloading);
        bool isDownloadPending = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(scenarioDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateDownloadPending);
        // Because this runs every frame, StartDownload is called only while the item is neither
        // downloading nor pending. On the frame it is called, the progress bar stays hidden.
        if ((isSubscribed && (!isInstalled || needsUpdate)) && (!(isDownloading || isDownloadPending)))
        {
            ResourceSingleton<WorkshopManager>.Instance.StartDownload(scenarioDetails.m_nPublishedFileId.m_PublishedFileId);
        }
        else if (isDownloading || isDownloadPending)
        {
            downloadingRootGameObject.gameObject.SetActive(value: true);
            float fillAmount = ResourceSingleton<WorkshopManager>.Instance.CheckDownloadProgress(scenarioDetails.m_nPublishedFileId.m_PublishedFileId);
            progressBarFill.fillAmount = fillAmount;
        }
        // Shows the total of up and down votes, e.g. 7 up and 3 down gives "(10 Votes)".
        votesText.text = "(" + (scenarioDetails.m_unVotesDown + scenarioDetails.m_unVotesUp) + " Votes)";
        int voteRating = WorkshopManager.GetVoteRating(scenarioDetails);
        // Needs at least five entries in ratingFills; a rating of 3 shows the first three fills.
        for (int i = 0; i < 5; i++)
        {
            ratingFills[i].gameObject.SetActive(i < voteRating);
        }
        RefreshFavourited(ResourceSingleton<WorkshopManager>.Instance.IsFavourited(scenarioDetails.m_nPublishedFileId.m_PublishedFileId));
    }

    /// <summary>
    /// Ignores answers for other items, since the static event serves every listener.
    /// </summary>
    public void OnScenarioRated(ulong publishedId, bool votedUp, bool votedDown)
    {
        if (publishedId != scenarioDetails.m_nPublishedFileId.m_PublishedFileId)
        {
            return;
        }
        voteUpImage.gameObject.SetActive(votedUp);
        voteDownImage.gameObject.SetActive(votedDown);
    }

    /// <summary>
    /// RequestUserInformation returns false when the name is already cached. Otherwise "..." is
    /// shown until the persona-change handler calls this again.
    /// </summary>
    private void RefreshAuthorName()
    {
        if (!SteamFriends.RequestUserInformation(new CSteamID(scenarioDetails.m_ulSteamIDOwner), bRequireNameOnly: true))
        {
            authorText.text = SteamFriends.GetFriendPersonaName(new CSteamID(scenarioDetails.m_ulSteamIDOwner));
        }
        else
        {
            authorText.text = "...";
        }
    }

    /// <summary>
    /// Static events: Disable must remove each handler added here, or a hidden panel keeps
    /// reacting.
    /// </summary>
    public void Enable()
    {
        WorkshopManager.onScenarioRated += OnScenarioRated;
        WorkshopManager.onPreviewImageLoaded += Instance_onPreviewImageLoaded;
        WorkshopManager.onPersonaNameChange += WorkshopManager_onPersonaNameChange;
        WorkshopManager.onQueryItemCompleted += WorkshopManagerOnonQueryItemCompleted;
    }

    public void Disable()
    {
        WorkshopManager.onScenarioRated -= OnScenarioRated;
        WorkshopManager.onPreviewImageLoaded -= Instance_onPreviewImageLoaded;
        WorkshopManager.onPersonaNameChange -= WorkshopManager_onPersonaNameChange;
        WorkshopManager.onQueryItemCompleted -= WorkshopManagerOnonQueryItemCompleted;
    }

    /// <summary>
    /// Replaces the stored details with the manager's copy and rebuilds the victory rows and
    /// description. Title, tags and date are not refreshed here.
    /// </summary>
    private void WorkshopManagerOnonQueryItemCompleted(ulong obj)
    {
        if (obj == scenarioDetails.m_nPublishedFileId.m_PublishedFileId)
        {
            scenarioDetails = ResourceSingleton<WorkshopManager>.Instance.GetDetails(obj);
            PopulateScenarioInfo();
        }
    }

    private void Instance_onPreviewImageLoaded(PublishedFileId_t fileId)
    {
        if (fileId == scenarioDetails.m_nPublishedFileId)
        {
            TryShowPreviewImage();
        }
    }

    /// <summary>
    /// Only a change for the scenario's owner updates the author text.
    /// </summary>
    private void WorkshopManager_onPersonaNameChange(ulong obj)
    {
        if (obj == scenarioDetails.m_ulSteamIDOwner)
        {
            RefreshAuthorName();
        }
    }

    private void SetPanelMode(PanelMode newPanelMode)
    {
        panelMode = newPanelMode;
        switch (panelMode)
        {
            case PanelMode.Description:
                descriptionText.text = scenarioDetails.m_rgchDescription;
                break;
            case PanelMode.Settings:
                descriptionText.text = "settings";
                break;
            case PanelMode.ChangeNotes:
                descriptionText.text = "";
                break;
        }
    }

    /// <summary>
    /// Returns all pooled rankings, dependency rows and victory rows, so this should run before the
    /// panel is reused or closed.
    /// </summary>
    public void Clear()
    {
        ClearRankings();
        ClearMapDependenciesRows();
        ClearVictoryConditionRows();
    }

    private void ToggleRankings(bool isOn)
    {
        if (isOn)
        {
            RefreshRankings();
        }
        rankingsGrp.SetActive(isOn);
    }

    private void ClearRankings()
    {
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<PlayScenario3WindowRankingEntryUI>();
    }

    /// <summary>
    /// Without current scores, shows the loading group and fetches. The callback re-enters this
    /// method, which checks again and then builds the list. Scrolling to 1 returns the content to
    /// the top.
    /// </summary>
    private void RefreshRankings()
    {
        ClearRankings();
        rankingsLoadingGrp.SetActive(value: false);
        mainContentScr.verticalNormalizedPosition = 1f;
        if (!ResourceSingleton<HighScoreManager>.Instance.HasLatestScoresByScenario(scenarioDetails.m_nPublishedFileId.ToString()))
        {
            rankingsLoadingGrp.SetActive(value: true);
            ResourceSingleton<HighScoreManager>.Instance.FetchScores(scenarioDetails.m_nPublishedFileId.ToString(), (ServerResponse resp) =>
            {
                RefreshRankings();
                return;
            }).Send();
            return;
        }
        HighScoreEntry[] scoresByScenario = ResourceSingleton<HighScoreManager>.Instance.GetScoresByScenario(scenarioDetails.m_nPublishedFileId.ToString());
        int index = 0;
        foreach (HighScoreEntry entry in scoresByScenario)
        {
            PlayScenario3WindowRankingEntryUI playScenario3WindowRankingEntryUI = ResourceSingleton<AssetPoolManager>.Instance.Get<PlayScenario3WindowRankingEntryUI>();
            // Ranks are shown counting from 1 in the order the scores arrive.
            playScenario3WindowRankingEntryUI.Init(index + 1, entry);
            playScenario3WindowRankingEntryUI.Activate(rankingsHolderTfm);
            index++;
        }
        HighScoreEntry myScore = ResourceSingleton<HighScoreManager>.Instance.GetMyScore(scenarioDetails.m_nPublishedFileId.ToString());
        rankingsMyRankingNameLbl.text = ProjectRomeUser.me.name;
        if (myScore != null)
        {
            // A score that will not parse leaves result at 0, so it is shown as zero game time.
            int.TryParse(myScore.Score, out var result);
            rankingsMyRankingScoreLbl.text = result.FormatGameTime();
            rankingsMyRankingRankLbl.text = myScore.Rank.ToString();
        }
        else
        {
            rankingsMyRankingRankLbl.text = "";
            rankingsMyRankingScoreLbl.text = "-";
        }
    }

    public void ClickLeaderboard()
    {
        ToggleRankings(isOn: true);
    }

    public void CloseLeaderboard()
    {
        ToggleRankings(isOn: false);
    }

    public void ClickWorkshopMapLink()
    {
        // Opens the item's Workshop page in the in-game overlay, keyed by the published id.
        SteamFriends.ActivateGameOverlayToWebPage("https://steamcommunity.com/sharedfiles/filedetails/?id=" + scenarioDetails.m_nPublishedFileId, EActivateGameOverlayToWebPageMode.k_EActivateGameOverlayToWebPageMode_Default);
    }

    public void ClickSubscribe()
    {
        ResourceSingleton<WorkshopManager>.Instance.SubscribeItem(scenarioDetails.m_nPublishedFileId.m_PublishedFileId);
    }

    public void ClickUnsubscribe()
    {
        ResourceSingleton<WorkshopManager>.Instance.UnsubscribeItem(scenarioDetails.m_nPublishedFileId.m_PublishedFileId);
    }

    /// <summary>
    /// The vote marks change at once instead of waiting for the vote query to come back.
    /// </summary>
    public void ClickVoteUp()
    {
        ResourceSingleton<WorkshopManager>.Instance.SetUserItemVote(scenarioDetails.m_nPublishedFileId.m_PublishedFileId, voteup: true);
        voteUpImage.gameObject.SetActive(value: true);
        voteDownImage.gameObject.SetActive(value: false);
    }

    public void ClickVoteDown()
    {
        ResourceSingleton<WorkshopManager>.Instance.SetUserItemVote(scenarioDetails.m_nPublishedFileId.m_PublishedFileId, voteup: false);
        voteDownImage.gameObject.SetActive(value: true);
        voteUpImage.gameObject.SetActive(value: false);
    }

    /// <summary>
    /// Single-player play always uses CASUAL, the same as ClickPlayCasual.
    /// </summary>
    public void ClickPlay()
    {
        this.onPlayScenario?.Invoke(scenarioDetails, ScenarioDifficulty.CASUAL);
    }

    public void ClickPlayCasual()
    {
        this.onPlayScenario?.Invoke(scenarioDetails, ScenarioDifficulty.CASUAL);
    }

    public void ClickPlayNormal()
    {
        this.onPlayScenario?.Invoke(scenarioDetails, ScenarioDifficulty.NORMAL);
    }

    public void ClickPlayHard()
    {
        this.onPlayScenario?.Invoke(scenarioDetails, ScenarioDifficulty.HARD);
    }

    /// <summary>
    /// Only sends the request; the fill and label follow on the next RefreshState through
    /// IsFavourited.
    /// </summary>
    public void FavouriteToggle(bool value)
    {
        ResourceSingleton<WorkshopManager>.Instance.SetFavourited(scenarioDetails.m_nPublishedFileId.m_PublishedFileId, value);
    }

    private void RefreshFavourited(bool value)
    {
        favouriteToggleFill.gameObject.SetActive(value);
        if (value)
        {
            favouriteText.text = "Unfavourite";
        }
        else
        {
            favouriteText.text = "Favourite";
        }
    }

    /// <summary>
    /// isOn is ignored, so the description is rewritten even when the toggle turns off.
    /// </summary>
    public void ClickPanelToggleDescription(bool isOn)
    {
        SetPanelMode(PanelMode.Description);
    }

    public void ClickPanelToggleSettings(bool isOn)
    {
    }

    public void ClickPanelToggleChangeNotes(bool isOn)
    {
    }

    public void ClickDLC1()
    {
        WindowManager.instance.OpenWindowOverlay<DLC1Window>();
    }
}

/*
 * Shows one Steam Workshop item and keeps its subscription, download, vote, favourite and author
 * display current. Init draws the details it is given, starts queries for fresh details, the
 * user's vote and favourites, then draws the current state. Answers come back through static
 * WorkshopManager events, which Enable subscribes and Disable removes. Most handlers compare the
 * event's id with this item's before redrawing. While the item downloads on Steam, Update polls
 * every frame so the progress bar moves.
 */
using System;
using MiroRix.UI;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ModBrowserWorkshopModPanelUI : MonoBehaviour
{
    public RawImage previewImg;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dateCreatedText;
    public TextMeshProUGUI dateUpdatedText;
    public TextMeshProUGUI authorText;
    public TextMeshProUGUI versionText;
    public TextMeshProUGUI scenarioVotesText;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI progressText;
    public Image progressBarFill;
    public GameObject subscribeButtonGameObject;
    public GameObject unsubscribeButtonGameObject;
    public GameObject subscribedGrp;
    public GameObject updateAvailableGrp;
    public GameObject downloadingRootGameObject;
    public Image[] ratingFills;
    public TextMeshProUGUI votesText;
    public Image voteUpImage;
    public Image voteDownImage;
    public Image favouriteToggleFill;
    public TextMeshProUGUI favouriteText;

    /// <summary>
    /// Replaced with fresh details when a query for this item completes.
    /// </summary>
    public SteamUGCDetails_t workshopDetails { get; private set; }

    private ModWorkshopMetaData workshopMetaData;

    public void Init(SteamUGCDetails_t workshopDetails, ModWorkshopMetaData workshopMetaData)
    {
        this.workshopDetails = workshopDetails;
        this.workshopMetaData = workshopMetaData;

        RefreshDetails();
        // Vote markers stay hidden until OnScenarioRated reports the user's existing vote.
        voteDownImage.gameObject.SetActive(false);
        voteUpImage.gameObject.SetActive(false);

        // This placeholder replaces the description drawn just above until the item query
        // completes and RefreshDetails runs again.
        descriptionText.text = "...";


        // Details and the user's vote come back through the query-completed and rated events,
        // which reach this panel only while Enable's handlers are attached.
        ResourceSingleton<WorkshopManager>.Instance.QueryItem(workshopDetails.m_nPublishedFileId);
        ResourceSingleton<WorkshopManager>.Instance.GetUserItemVote(workshopDetails.m_nPublishedFileId.m_PublishedFileId);
        ResourceSingleton<WorkshopManager>.Instance.QueryFavourites();

        TryShowPreviewImage();

        RefreshState();
    }


    private void RefreshDetails()
    {
        nameText.text = workshopDetails.m_rgchTitle;
        descriptionText.text = workshopDetails.m_rgchDescription;

        // Steam times are seconds since the Unix epoch in UTC; for example, 86400 becomes 2
        // January 1970, shown as a short date.
        DateTime dc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime du = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        dc = dc.AddSeconds(workshopDetails.m_rtimeCreated);
        du = du.AddSeconds(workshopDetails.m_rtimeUpdated);

        dateCreatedText.text = dc.ToShortDateString();
        dateUpdatedText.text = du.ToShortDateString();

        RefreshAuthorName();

        Debug.LogFormat("workshopMetadata: {0}", workshopMetaData);

        // Metadata may be null, in which case the version is left blank.
        if (workshopMetaData != null)
        {
            versionText.text = workshopMetaData.version;
        }
        else
        {
            versionText.text = "";
        }
    }

    private void TryShowPreviewImage()
    {
        Debug.LogFormat("TryShowPreviewImage");
        // The preview-loaded handler runs this again for this item, so a preview that loads later
        // still appears.
        previewImg.texture = ResourceSingleton<WorkshopManager>.Instance.GetPreviewImage(workshopDetails.m_nPublishedFileId);
    }

    void OnPersonaStateChange(PersonaStateChange_t pCallback)
    {
        authorText.text = SteamFriends.GetFriendPersonaName(new CSteamID(workshopDetails.m_ulSteamIDOwner));
    }

    void Update()
    {
        // Polling runs only on Steam and only redraws while a download is active or pending.
        if (ResourceSingleton<ProjectRomeSettings>.Instance.platformType == ProjectRomeSettings.PlatformType.STEAM)
        {
            bool isDownloading = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(workshopDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateDownloading);
            bool isDownloadPending = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(workshopDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateDownloadPending);

            if (isDownloading | isDownloadPending)
            {
                RefreshState();
            }
        }

    }

    void RefreshState()
    {
        // Hidden first, and shown again below only while a download is active or pending.
        downloadingRootGameObject.gameObject.SetActive(false);
        bool isSubscribed = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(workshopDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateSubscribed);
        bool needsUpdate = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(workshopDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateNeedsUpdate);
        bool isInstalled = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(workshopDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateInstalled);
        bool isDownloading = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(workshopDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateDownloading);
        bool isDownloadPending = ResourceSingleton<WorkshopManager>.Instance.CheckItemState(workshopDetails.m_nPublishedFileId.m_PublishedFileId, EItemState.k_EItemStateDownloadPending);

        unsubscribeButtonGameObject.gameObject.SetActive(isSubscribed);
        subscribedGrp.gameObject.SetActive(isSubscribed && !needsUpdate);
        // The update badge hides while the update is already downloading or queued.
        updateAvailableGrp.gameObject.SetActive(isSubscribed && needsUpdate && !isDownloading && !isDownloadPending);

        subscribeButtonGameObject.gameObject.SetActive(!isSubscribed);

        // A subscribed item that is neither installed nor downloading gets its download started
        // here, so subscribing leads to a download on the next redraw.
        if (isSubscribed && !isInstalled && !isDownloading && !isDownloadPending)
        {
            ResourceSingleton<WorkshopManager>.Instance.StartDownload(workshopDetails.m_nPublishedFileId.m_PublishedFileId);
        }
        else if (isDownloading || isDownloadPending)
        {
            downloadingRootGameObject.gameObject.SetActive(true);

            // The returned fraction sets the bar's fill, which Unity clamps to the range 0 to 1.
            float progress = ResourceSingleton<WorkshopManager>.Instance.CheckDownloadProgress(workshopDetails.m_nPublishedFileId.m_PublishedFileId);
            progressBarFill.fillAmount = progress;
        }

        // Total votes, up plus down; for example, 7 up and 3 down shows "(10 Votes)".
        votesText.text = "(" + (workshopDetails.m_unVotesDown + workshopDetails.m_unVotesUp).ToString() + " Votes)";

        int rating = WorkshopManager.GetVoteRating(workshopDetails);

        // Turns on the first rating fills: a rating of 3 lights indices 0 to 2 and hides 3 and 4.
        // ratingFills needs at least five entries.
        for (int i = 0; i < 5; i++)
        {
            ratingFills[i].gameObject.SetActive(i < rating);
        }

        RefreshFavourited(ResourceSingleton<WorkshopManager>.Instance.IsFavourited(workshopDetails.m_nPublishedFileId.m_PublishedFileId));
    }

    void OnScenarioRated(ulong publishedId, bool votedUp, bool votedDown)
    {
        // Vote events for other items are ignored.
        if (publishedId != workshopDetails.m_nPublishedFileId.m_PublishedFileId)
        {
            return;
        }

        voteUpImage.gameObject.SetActive(votedUp);
        voteDownImage.gameObject.SetActive(votedDown);
    }

    void RefreshAuthorName()
    {
        // Steam returns true when the name still has to be fetched, so a placeholder shows until
        // the persona-change event calls this again. False means the name is available now.
        if (SteamFriends.RequestUserInformation(new CSteamID(workshopDetails.m_ulSteamIDOwner), true))
        {
            authorText.text = "...";
        }
        else
        {
            authorText.text = SteamFriends.GetFriendPersonaName(new CSteamID(workshopDetails.m_ulSteamIDOwner));
        }
    }

    public void Enable()
    {
        // The events are static, so every Enable needs a matching Disable, or the handlers keep
        // running for this panel.
        WorkshopManager.onScenarioRated += OnScenarioRated;
        WorkshopManager.onPreviewImageLoaded += Instance_onPreviewImageLoaded;
        WorkshopManager.onPersonaNameChange += WorkshopManager_onPersonaNameChange;

        WorkshopManager.onDownloadEvent += WorkshopManagerOnonDownloadEvent;
        WorkshopManager.onInstallEvent += WorkshopManagerOnonInstallEvent;
        WorkshopManager.onQueryItemCompleted += WorkshopManagerOnonQueryItemCompleted;
        WorkshopManager.onUnsubscribeEvent += WorkshopManagerOnonUnsubscribeEvent;
        WorkshopManager.onSubscribeEvent += WorkshopManagerOnonSubscribeEvent;
    }



    public void Disable()
    {
        WorkshopManager.onScenarioRated -= OnScenarioRated;
        WorkshopManager.onPreviewImageLoaded -= Instance_onPreviewImageLoaded;
        WorkshopManager.onPersonaNameChange -= WorkshopManager_onPersonaNameChange;

        WorkshopManager.onDownloadEvent -= WorkshopManagerOnonDownloadEvent;
        WorkshopManager.onInstallEvent -= WorkshopManagerOnonInstallEvent;
        WorkshopManager.onQueryItemCompleted -= WorkshopManagerOnonQueryItemCompleted;
        WorkshopManager.onUnsubscribeEvent -= WorkshopManagerOnonUnsubscribeEvent;
        WorkshopManager.onSubscribeEvent -= WorkshopManagerOnonSubscribeEvent;
    }

    private void WorkshopManagerOnonUnsubscribeEvent(ulong obj)
    {
        if (workshopDetails.m_nPublishedFileId.m_PublishedFileId != obj)
        {
            return;
        }

        RefreshState();
    }
    
    private void WorkshopManagerOnonSubscribeEvent(ulong obj)
    {
        if (workshopDetails.m_nPublishedFileId.m_PublishedFileId != obj)
        {
            return;
        }

        RefreshState();
    }

    private void WorkshopManagerOnonQueryItemCompleted(ulong obj)
    {
        // Ignores other items; for this one, it takes the fresh details from the manager and
        // redraws text and state.
        if(workshopDetails.m_nPublishedFileId.m_PublishedFileId != obj)
        {
            return;
        }

        workshopDetails = ResourceSingleton<WorkshopManager>.Instance.GetDetails(obj);
        RefreshDetails();
        RefreshState();
    }

    private void WorkshopManagerOnonDownloadEvent(ulong id)
    {
        // There is no id check here, so any item's download event redraws this panel.
        RefreshState();
    }

    private void WorkshopManagerOnonInstallEvent(ulong id)
    {
        // Runs for any item's install event. The alert shows only while the stored flag is 0, and
        // setting it to 1 and saving at once keeps it from showing again, even after a restart.
        if (PlayerPrefs.GetInt("WorkshopModSeenSubscribedMessage", 0) == 0)
        {
            WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams() { message = I2.Loc.LocalizationManager.GetTranslation("FirstModSubscribeAlert") });
            PlayerPrefs.SetInt("WorkshopModSeenSubscribedMessage", 1);
            PlayerPrefs.Save();
        }

        RefreshState();
    }
    
    private void Instance_onPreviewImageLoaded(PublishedFileId_t fileId)
    {
        if(fileId == workshopDetails.m_nPublishedFileId)
        {
            TryShowPreviewImage();
        }
    }

    void WorkshopManager_onPersonaNameChange(ulong obj)
    {
        // Only redraws the author when the changed persona is this item's owner.
        if (obj == workshopDetails.m_ulSteamIDOwner)
        {
            RefreshAuthorName();
        }
    }

    #region BUTTONS

    public void ClickWorkshopMapLink()
    {
        // Opens the item's Workshop page in the Steam overlay.
        SteamFriends.ActivateGameOverlayToWebPage($"https://steamcommunity.com/sharedfiles/filedetails/?id={workshopDetails.m_nPublishedFileId}");
    }

    public void ClickSubscribe()
    {      
        // No display changes here; the subscribe event then triggers RefreshState, which starts
        // the download.
        ResourceSingleton<WorkshopManager>.Instance.SubscribeItem(workshopDetails.m_nPublishedFileId.m_PublishedFileId);
    }

    public void ClickUnsubscribe()
    {
        ResourceSingleton<WorkshopManager>.Instance.UnsubscribeItem(workshopDetails.m_nPublishedFileId.m_PublishedFileId);
    }

    public void ClickUpdate()
    {
        // Starts the download; Update then polls while it runs and moves the progress bar.
        ResourceSingleton<WorkshopManager>.Instance.StartDownload(workshopDetails.m_nPublishedFileId.m_PublishedFileId);
    }

    public void ClickVoteUp()
    {
        // The markers change at once, without waiting for Steam to confirm the vote.
        ResourceSingleton<WorkshopManager>.Instance.SetUserItemVote(workshopDetails.m_nPublishedFileId.m_PublishedFileId, true);
        voteUpImage.gameObject.SetActive(true);
        voteDownImage.gameObject.SetActive(false);
    }

    public void ClickVoteDown()
    {
        ResourceSingleton<WorkshopManager>.Instance.SetUserItemVote(workshopDetails.m_nPublishedFileId.m_PublishedFileId, false);
        voteDownImage.gameObject.SetActive(true);
        voteUpImage.gameObject.SetActive(false);
    }

    public void FavouriteToggle(bool value)
    {
        // Only sends the change; the fill and label are redrawn through RefreshFavourited the next
        // time RefreshState runs.
        ResourceSingleton<WorkshopManager>.Instance.SetFavourited(workshopDetails.m_nPublishedFileId.m_PublishedFileId, value);
    }

    private void RefreshFavourited(bool value)
    {
        // The label text is fixed and names the action the toggle would take next.
        favouriteToggleFill.gameObject.SetActive(value);

        favouriteText.text = value ? "Unfavourite" : "Favourite";
    }

    #endregion

}

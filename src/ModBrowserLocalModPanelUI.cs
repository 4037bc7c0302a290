/*
 * Shows one local mod and drives its deletion and Steam Workshop publishing. Init records the
 * entry and the tab it appears on, then Refresh redraws everything from the entry, including which
 * publish controls apply. Visibility edits stay in localVisibility until a publish window receives
 * them. isConfirmingUnpublish swaps the publish buttons for an unpublish confirmation. The publish
 * and unpublish windows get Refresh as their close callback, and deletion is handed to the
 * onDeleteMod listener.
 */
using System;
using System.IO;
using MiroRix.UI;
using I2.Loc;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ModBrowserLocalModPanelUI : MonoBehaviour
{
    public Button workshopBtn;
    public RawImage mainImg;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dateModifiedText;
    public TextMeshProUGUI datePublishedText;
    public GameObject datePublishedGrp;
    public TextMeshProUGUI scenarioVotesText;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI idText;
    public TextMeshProUGUI versionText;
    public TextMeshProUGUI visibilityText;
    public TextMeshProUGUI progressText;
    public Image progressBarFill;
    public GameObject publishGrp;
    [Header("Workshop Publish")]
    public GameObject visibilityGrp;
    public GameObject publishNewGrp;
    public Button publishNewBtn;
    public GameObject publishChangesGrp;
    public Button publishChangesBtn;
    public GameObject unpublishConfirmGrp;
    public GameObject deleteConfirmGrp;
    public GameObject unpublishedChangesGameObject;
    public GameObject noChangesGameObject;
    public GameObject publishingProgressGameObject;
    public GameObject visibilityRootGameObject;
    public ModEntry modEntry;

    /// <summary>
    /// Visibility chosen on this panel, held as the integer value of Steam's published-file
    /// visibility enum; it can differ from the stored value until it is published.
    /// </summary>
    int localVisibility;

    /// <summary>
    /// While true, the publish groups are hidden and the unpublish confirmation shows instead.
    /// </summary>
    bool isConfirmingUnpublish;

    public event Action<ScenarioFile> onEditMod;
    public event Action<ModEntry> onDeleteMod;

    private ModBrowserWindow.TabType tabType;

    public void Init(ModEntry modEntry, ModBrowserWindow.TabType tabType)
    {
        this.modEntry = modEntry;
        // Must be set before Refresh, which uses it to hide publishing for core mods on the My
        // Mods tab.
        this.tabType = tabType;
        // Closes any delete confirmation left open before the panel shows this entry.
        deleteConfirmGrp.SetActive(false);
        Refresh();
    }

    public void Refresh()
    {
        if (modEntry == null)
        {
            return;
        }

        // Falls back to a shared default thumbnail when the entry has none.
        mainImg.texture = modEntry.thumbnail != null ? modEntry.thumbnail : ResourceSingleton<GlobalAssetManager>.Instance.defaultModThumbnail;
        idText.text = modEntry.id;

        // Without metadata, the title and description show a bracketed load-error message and the
        // version is blank.
        if (modEntry.metaData == null)
        {
            nameText.text = ReusableData.FormatString("[{0}]", LocalizationManager.GetTranslation("ModErrorLoadingMeta"));
            descriptionText.text = ReusableData.FormatString("[{0}]", LocalizationManager.GetTranslation("ModErrorLoadingMeta"));
            versionText.text = "";
        }
        else
        {
            nameText.text = modEntry.metaData.title;

            descriptionText.text = modEntry.metaData.description;

            versionText.text = modEntry.metaData.version;
        }

        dateModifiedText.text = modEntry.lastUpdatedDateTime.ToShortDateString() + " " + modEntry.lastUpdatedDateTime.ToLongTimeString();

        // A default DateTime means the entry has never been published, so the published date group
        // appears only for a later value.
        datePublishedGrp.SetActive(modEntry.lastPublishedDateTime > DateTime.MinValue);
        datePublishedText.text = modEntry.lastPublishedDateTime.ToShortDateString() + " " + modEntry.lastPublishedDateTime.ToLongTimeString();

        // Publishing controls are offered only on Steam. They are turned off below for core mods
        // on the My Mods tab and for entries without metadata.
        bool isPublishingPlatform = ResourceSingleton<ProjectRomeSettings>.Instance.platformType == ProjectRomeSettings.PlatformType.STEAM;

        // Built-in mods cannot be published from the My Mods tab.
        if (modEntry.type == ModEntry.Type.Core && tabType == ModBrowserWindow.TabType.MyMods)
        {
            isPublishingPlatform = false;
        }
        
        if (modEntry.metaData == null)
        {
            isPublishingPlatform = false;
        }

        publishGrp.SetActive(isPublishingPlatform);
        if (isPublishingPlatform)
        {
            unpublishedChangesGameObject.SetActive(false);
            noChangesGameObject.SetActive(false);

            Debug.LogFormat("modEntry.lastPublishedDateTime: {0}", modEntry.lastPublishedDateTime);
            Debug.LogFormat("modEntry.lastUpdatedMetaDateTime: {0}", modEntry.lastUpdatedDateTime);

            // A workshopPublishedFileId of zero means the mod was never uploaded, so neither
            // change badge shows for it.
            unpublishedChangesGameObject.SetActive(modEntry.workshopPublishedFileId != 0 && modEntry.HasUnpublishedChanges());
            noChangesGameObject.SetActive(modEntry.workshopPublishedFileId != 0 && !modEntry.HasUnpublishedChanges());

            publishNewBtn.interactable = true;
            // SetVisibilityText below sets this again; localVisibility is reset to the stored
            // value first, so both give the same result here.
            publishChangesBtn.interactable = modEntry.HasUnpublishedChanges();

            // Any pending unpublish confirmation is dropped on each redraw, including the one
            // after the unpublish window closes.
            isConfirmingUnpublish = false;
            RefreshPublishingButtons();

            localVisibility = modEntry.workshopVisibility;
            SetVisibilityText();

            if (modEntry.workshopPublishedFileId != 0)
            {
                // Asks the Workshop manager for the item, whose details SetVotesText then looks up
                // with TryGetDetailExists.
                ResourceSingleton<WorkshopManager>.Instance.QueryItem(new PublishedFileId_t(modEntry.workshopPublishedFileId));
            }

            SetVotesText();
        }
    }

    void RefreshPublishingButtons()
    {
        visibilityGrp.gameObject.SetActive(modEntry.metaData != null);
        // Publishing new is offered only for never-uploaded mods, and publishing changes only for
        // uploaded ones; both hide while an unpublish is being confirmed.
        publishNewGrp.gameObject.SetActive(modEntry.metaData != null && !isConfirmingUnpublish && modEntry.workshopPublishedFileId == 0);
        publishChangesGrp.gameObject.SetActive(modEntry.metaData != null && !isConfirmingUnpublish && modEntry.workshopPublishedFileId != 0);
        unpublishConfirmGrp.SetActive(isConfirmingUnpublish);

        // The Workshop page button needs a published id to link to.
        workshopBtn.gameObject.SetActive(modEntry.workshopPublishedFileId!=0);
    }

    void TryDelete()
    {
        deleteConfirmGrp.SetActive(true);
    }

    void ConfirmDelete()
    {
        // The confirmation stays open here, and with no listener the click does nothing.
        if (onDeleteMod != null)
        {
            onDeleteMod(modEntry);
        }
    }

    void CancelDelete()
    {
        deleteConfirmGrp.SetActive(false);
    }

    void SetVisibilityText()
    {
        string visTxt = "";

        // Any value other than the three compared here leaves the label empty.
        if (localVisibility == (int)ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic)
        {
            visTxt = LocalizationManager.GetTranslation("WorkshopVis_Public");
        }
        else if (localVisibility == (int)ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityFriendsOnly)
        {
            visTxt = LocalizationManager.GetTranslation("WorkshopVis_Friends");
        }
        else if (localVisibility == (int)ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPrivate)
        {
            visTxt = LocalizationManager.GetTranslation("WorkshopVis_Private");
        }

        visibilityText.text = visTxt;

        // Publishing changes is also allowed when only the chosen visibility differs from the
        // stored one, so a visibility change alone can be uploaded.
        publishChangesBtn.interactable = (modEntry.HasUnpublishedChanges()) || (localVisibility != modEntry.workshopVisibility);
    }

    void SetVotesText()
    {

        // Hides the votes text when the mod is unpublished or the manager has no details for it
        // yet.
        if (modEntry.workshopPublishedFileId == 0 || !ResourceSingleton<WorkshopManager>.Instance.TryGetDetailExists(modEntry.workshopPublishedFileId, out SteamUGCDetails_t steamUGCDetails))
        {
            scenarioVotesText.gameObject.SetActive(false);
            return;
        }
    }

    void OnDetailsUpdated(SteamUGCDetails_t details)
    {
        SetVotesText();

        Debug.Log("details:" + details.ToString());
    }

    void PublishMod()
    {
        // The thumbnail is encoded to PNG to measure it. Since 1024 * 1024 = 1,048,576 bytes, a
        // PNG of exactly 1 MiB or more is rejected before any other check.
        if (modEntry.thumbnail != null && modEntry.thumbnail.EncodeToPNG().Length >= (1024 * 1024) )
        {
            WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams() { message = LocalizationManager.GetTranslation("PublishModThumbnailSizeError") });
            return;
        }
        
        // Refuses while the Workshop manager reports any upload in progress.
        if (ResourceSingleton<WorkshopManager>.Instance.IsAnyPublishing())
        {
            WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams() { message = LocalizationManager.GetTranslation("PublishModPublishingError") });
            return;
        }
        
        // A missing thumbnail only warns, and DoPublish runs if the user confirms the alert.
        if (modEntry.thumbnail == null)
        {
            WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams() { message = LocalizationManager.GetTranslation("PublishModThumbnailWarning"), yesAction = DoPublish});
        }
        else
        {
            DoPublish();
        }
    }

    private void DoPublish()
    {
        // A zero id means a first upload. Otherwise the change-notes window takes the update, and
        // it is opened without Refresh as its close callback.
        if (modEntry.workshopPublishedFileId == 0)
        {
            WindowManager.instance.OpenWindowOverlay<PublishingModWindow>(new PublishingModWindowParams() { visibility = localVisibility, modEntry = modEntry, isNew = true, closeFunc = Refresh });
        }
        else
        {
            WindowManager.instance.OpenWindowOverlay<SetPublishModChangeNotesWindow>(new SetPublishModChangeNotesWindowParams() { visibility = localVisibility, modEntry = modEntry, isNew = false });
        }
    }



    #region BUTTONS

    public void ClickVisibilityNext()
    {
        // Cycles forward through 0, 1 and 2; from 2, the value 3 wraps back to 0.
        localVisibility += 1;

        if (localVisibility > 2)
        {
            localVisibility = 0;
        }

        SetVisibilityText();
    }

    public void ClickVisibilityPrevious()
    {
        // Cycles backward, wrapping 0 to 2, so the value never goes negative.
        if (localVisibility == 0)
        {
            localVisibility = 2;
        }
        else
        {
            localVisibility -= 1;
        }

        SetVisibilityText();
    }

    public void ClickDeleteMap()
    {
        TryDelete();
    }

    public void ClickConfirmDeleteMap()
    {
        ConfirmDelete();
    }

    public void ClickCancelDeleteMap()
    {
        CancelDelete();
    }

    public void ClickPublish()
    {
        PublishMod();
    }

    public void ClickUnpublish()
    {
        // Swaps the publish buttons for the confirm group without touching the entry.
        isConfirmingUnpublish = true;

        RefreshPublishingButtons();
    }

    public void ClickConfirmUnpublish()
    {
        // Refresh on close resets isConfirmingUnpublish and redraws whatever state the entry has
        // once the window closes.
        WindowManager.instance.OpenWindowOverlay<UnpublishingModWindow>(new UnpublishingModWindowParams() {publishedFileId = modEntry.workshopPublishedFileId, modEntry = modEntry, closeFunc = Refresh});
    }

    public void ClickCancelUnpublish()
    {
        isConfirmingUnpublish = false;
        RefreshPublishingButtons();
    }

    public void ClickPublishChanges()
    {
        PublishMod();
    }

    public void ClickOpenFileInExplorer()
    {
        // Opens the MyScenarios folder under the persistent data path, creating it first so the
        // file browser is given an existing directory.
        string path = Path.Combine(Application.persistentDataPath, "MyScenarios");

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        OpenInFileBrowser.Open(path);
    }

    public void ClickOpenInWorkshop()
    {
        SteamFriends.ActivateGameOverlayToWebPage($"https://steamcommunity.com/sharedfiles/filedetails/?id={modEntry.workshopPublishedFileId}");
    }

    public void ClickRefresh()
    {
        // Reloads the entry's data before redrawing, so the redraw reads fresh values.
        modEntry.RefreshAll();
        Refresh();
    }

    #endregion

}

/*
 * Uploads a newly configured multiplayer game, or skips the upload for a random scenario, and then
 * hosts its network room. ProcessOpen only stores the settings, and OnOpenComplete starts
 * StartUploadCo, which reconnects and waits for the lobby before UploadHostGame runs. A successful
 * upload result, delivered through the MultiplayerManager event hooked in Enable, calls
 * StartHostProcess. That hosts the room and starts WaitForHostProcessCo, which publishes room
 * properties and the serialised settings before opening PlayMultiplayerRoomWindow. Each failure
 * shows an alert whose close opens another window.
 */
using System;
using System.Collections;
using MiroRix.Network;
using MiroRix.UI;
using TMPro;
using UnityEngine;

#region Using Directives

#endregion

public class HostMultiplayerUploadingWindowParams : WindowParams
{
    #region Fields

    public MultiplayerGameSettings multiplayerGameSettings;

    #endregion
}

public class HostMultiplayerUploadingWindow : ProjectRomeWindow
{
    #region Fields

    public TextMeshProUGUI progressMessageLbl;

    public SlicedFilledImage progressImg;

    /// <summary>
    /// Set in ProcessOpen and changed in place later: serverRegion before the upload, and the first
    /// slot's actor number and host flag after hosting.
    /// </summary>
    private MultiplayerGameSettings multiplayerGameSettings;

    #endregion

    #region ProjectRomeWindow Overrides

    protected override IEnumerator ProcessOpen(WindowParams parameters)
    {
        HostMultiplayerUploadingWindowParams hostWindowParams = parameters as HostMultiplayerUploadingWindowParams;
        multiplayerGameSettings = hostWindowParams.multiplayerGameSettings;

        progressImg.fillAmount = 0;

        yield return base.ProcessOpen(parameters);
    }

    protected override void OnOpenComplete()
    {
        base.OnOpenComplete();
        // The upload waits until the open has completed, and it runs on CoreManager rather than on
        // this window.
        CoreManager.instance.StartCoroutine(StartUploadCo());
    }

    #endregion

    #region Overrides

    protected override void Enable()
    {
        base.Enable();

        ResourceSingleton<MultiplayerManager>.Instance.onUploadMultiplayerNewGameResult += InstanceOnonUploadMultiplayerNewGameResult;
    }

    protected override void Disable()
    {
        base.Disable();

        ResourceSingleton<MultiplayerManager>.Instance.onUploadMultiplayerNewGameResult -= InstanceOnonUploadMultiplayerNewGameResult;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// A failed upload shows the server error, and closing the alert opens MultiplayerMenuWindow.
    /// </summary>
    private void InstanceOnonUploadMultiplayerNewGameResult(MultiplayerManager.MultiplayerResult obj)
    {
        Debug.LogFormat("Upload MultiplayerResult - obj: {0}", obj.wasSuccessful);

        if (obj.wasSuccessful)
        {
            StartHostProcess();
        }
        else
        {
            WindowManager.instance.OpenWindow<AlertWindow>(
                                                           new AlertWindowParams {message = obj.error, closeFunc = () => { WindowManager.instance.OpenWindow<MultiplayerMenuWindow>(); }});
        }
    }

    private IEnumerator StartUploadCo()
    {
        GameNetworkManager.instance.Disconnect();
        // Private games pass an empty region string to InitialiseNetwork and public ones pass
        // "us". The loop polls once per frame while any of its three conditions holds, so the
        // upload starts only when the network is initialised, in the lobby and not busy.
        GameNetworkManager.instance.InitialiseNetwork(multiplayerGameSettings.isPrivateGame ? "" : "us");
        while (!GameNetworkManager.instance.IsConnectionInitialised() || !GameNetworkManager.instance.IsInLobby() || GameNetworkManager.instance.IsBusy()) yield return null;

        UploadHostGame();
    }

    private void UploadHostGame()
    {
        multiplayerGameSettings.serverRegion = GameNetworkManager.instance.GetRegion();

        // Random scenarios go straight to hosting, with no upload and no result event. Other types
        // upload first and host only when the result arrives.
        if (multiplayerGameSettings.scenarioGameType == ScenarioGame.Type.Random)
        {
            StartHostProcess();
        }
        else
        {
            var request = ResourceSingleton<MultiplayerManager>.Instance.UploadMultiplayerGame(multiplayerGameSettings);

            // A null request means no upload was started, and closing the overlay alert opens
            // HostMultiplayerWindow.
            if (request == null)
            {
                WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams
                                                                      {
                                                                              title = "Error", closeFunc = () => { WindowManager.instance.OpenWindow<HostMultiplayerWindow>(); }
                                                                      });
                return;
            }

            // Attached before Send so the bar follows the whole upload.
            request.OnUploadProgress += OnUploadProgress;
            request.Send();
        }
    }

    private void OnUploadProgress(BestHTTP.HTTPRequest originalrequest, long uploaded, long uploadlength)
    {
        // For example, 400 of 800 bytes uploaded gives a fill of 0.5.
        float progress = (float) uploaded / uploadlength;

        progressImg.fillAmount = progress;
    }

    private void StartHostProcess()
    {
        // Keys are given with empty values; WaitForHostProcessCo sets the room's values
        // afterwards.
        var properties = new System.Collections.Generic.Dictionary<string, string>
                         {
                                 {"C0", ""},
                                 {"GameID", ""},
                                 {"ScenarioName", ""},
                                 {"ActivePlayerCount", ""},
                                 {"Host", ""},
                                 {"Settings", ""},
                                 {"AI", ""},
                                 {"Version", ""}
        };
        // HostGame reports failure through its return value here. A false result ends at an alert
        // that returns to the main menu, and the wait is not started.
        if (!GameNetworkManager.instance.HostGame(multiplayerGameSettings.gameId, 2, multiplayerGameSettings.GetPlayerSlotCount(), multiplayerGameSettings.isPrivateGame, properties))
        {
            WindowManager.instance.OpenWindow<AlertWindow>(new AlertWindowParams
                                                           {
                                                                   message = "Could not host game, please try again. If problem persists please contact support@studio.example", closeFunc = () => { WindowManager.instance.OpenWindow<MainMenuWindow>(); }
                                                           });
            return;
        }

        CoreManager.instance.StartCoroutine(WaitForHostProcessCo());
    }

    /// <summary>
    /// Polls once per frame until the network is idle. A missing connection then counts as failure
    /// and is shown as an alert that leads to the main menu.
    /// </summary>
    private IEnumerator WaitForHostProcessCo()
    {
        while (GameNetworkManager.instance.IsBusy()) yield return null;

        Debug.Log("Error check: " + GameNetworkManager.instance.GetError());

        if (!GameNetworkManager.instance.IsConnected())
        {
            Debug.LogError("Unable to host game: " + GameNetworkManager.instance.GetError());
            WindowManager.instance.OpenWindow<AlertWindow>(new AlertWindowParams
                                                           {
                                                                   message = "Unable to host game: " + GameNetworkManager.instance.GetError(), closeFunc = () => { WindowManager.instance.OpenWindow<MainMenuWindow>(); }
                                                           });
        }
        else
        {
            GameNetworkManager.instance.SetRoomProperty("C0", multiplayerGameSettings.gameId);
            GameNetworkManager.instance.SetRoomProperty("GameID", multiplayerGameSettings.gameId);
            GameNetworkManager.instance.SetRoomProperty("ScenarioName", multiplayerGameSettings.scenarioName);
            // C0 and GameID both carry the game id, and ActivePlayerCount starts at "1" for the
            // host.
            GameNetworkManager.instance.SetRoomProperty("ActivePlayerCount", "1");
            GameNetworkManager.instance.SetRoomProperty("Host", GameNetworkManager.instance.GetMyName());
            GameNetworkManager.instance.SetRoomProperty("AI", "");
            GameNetworkManager.instance.SetRoomProperty("BV", ResourceSingleton<ProjectRomeSettings>.Instance.lastSupportedMultiplayerBundleVersion.ToString());
            GameNetworkManager.instance.SetRoomProperty("V", ResourceSingleton<ProjectRomeSettings>.Instance.lastSupportedMultiplayerVersion);
            var buffer = ResourceSingleton<SaveGameManager>.Instance.tempMultiplayerUploadBuffer;

            var modIds = new System.Collections.Generic.List<string>();

            // Unknown mods are dropped, and found ones are converted for the room copy only.
            foreach (var modId in multiplayerGameSettings.modIds)
            {
                var mod = ResourceSingleton<ModManager>.Instance.GetMod(modId);

                if (mod != null)
                {
                    modIds.Add(ModEntry.GetIdFromScenarioDataUniqueId(mod.id));
                }
            }

            // The host is always the first slot: the first team's first player when teams exist,
            // otherwise the first flat slot. Other slots are left as they were. Whichever list is
            // used must hold at least one player, or the index throws.
            if (multiplayerGameSettings.teamSpecs.Count > 0)
            {
                multiplayerGameSettings.teamSpecs[0].playerSpecs[0].actorNumber = 1;
                multiplayerGameSettings.teamSpecs[0].playerSpecs[0].isHost = true;
            }
            else
            {
                multiplayerGameSettings.playerSpecs[0].actorNumber = 1;
                multiplayerGameSettings.playerSpecs[0].isHost = true;
            }

            // Swapped in for serialisation only; the original ids are put back afterwards.
            var oldMods = multiplayerGameSettings.modIds;
            multiplayerGameSettings.modIds = modIds;

            var len = SerialiseUtils.GetSerialisation(multiplayerGameSettings, buffer);

            multiplayerGameSettings.modIds = oldMods;

            // Only the len bytes written belong to these settings. Base64 of them takes 4
            // characters per 3 bytes, rounded up, so 30 bytes give 40 characters.
            var subset = new byte[len];

            Buffer.BlockCopy(buffer, 0, subset, 0, len);
            var base64str = Convert.ToBase64String(subset);

            Debug.LogFormat("settings  buffer len: {0}, str.length: {1}", len, base64str.Length);

            GameNetworkManager.instance.SetRoomProperty("Settings", base64str);

            WindowManager.instance.OpenWindow<PlayMultiplayerRoomWindow>();
        }
    }

    #endregion
}

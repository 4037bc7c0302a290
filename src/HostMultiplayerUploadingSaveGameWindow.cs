/*
 * Uploads a save game as a multiplayer game and then hosts its network room. ProcessOpen
 * reconnects, waits for the lobby, resets actor numbers for a new game and starts the HTTP upload.
 * The result comes back through the MultiplayerManager event hooked in Enable. A live game that
 * uploaded goes straight on to a resync or the continue window. A new game goes to
 * OnUploadComplete, which hosts the room and starts WaitForHostProcessCo to publish room
 * properties and the serialised settings. The param field set in ProcessOpen is shared by all
 * these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using MiroRix.Network;
using MiroRix.UI;
using TMPro;
using UnityEngine;

#region Using Directives

#endregion

/// <summary>
/// Filled by the window's opener. isResync is read only when isLiveGame is true and the upload
/// succeeded, and filePath is resolved through SaveGameManager.
/// </summary>
public class HostMultiplayerUploadingSaveGameWindowParams : WindowParams
{
    #region Fields

    public bool isLiveGame;
    public string filePath;
    public MultiplayerGameSettings multiplayerGameSettings;
    public bool isResync;

    #endregion
}

public class HostMultiplayerUploadingSaveGameWindow : ProjectRomeWindow
{
    #region Fields

    public TextMeshProUGUI progressMessageLbl;

    public SlicedFilledImage progressImg;

    public GameObject errorGrp;

    public TextMeshProUGUI errorLbl;

    private HostMultiplayerUploadingSaveGameWindowParams param;

    #endregion

    #region ProjectRomeWindow Overrides

    protected override IEnumerator ProcessOpen(WindowParams parameters)
    {
        param = parameters as HostMultiplayerUploadingSaveGameWindowParams;

        // Disconnecting first makes InitialiseNetwork start from a fresh connection. The two loops
        // then poll once per frame, first for initialisation and then for the lobby, and only
        // after that is the upload started.
        GameNetworkManager.instance.Disconnect();
        GameNetworkManager.instance.InitialiseNetwork("");
        while (!GameNetworkManager.instance.IsConnectionInitialised()) yield return null;
        while (!GameNetworkManager.instance.IsInLobby()) yield return null;

        if (param?.isLiveGame == true)
        {
            progressMessageLbl.text = I2.Loc.LocalizationManager.GetTranslation("MP_ReuploadingGame");
        }
        else
        {
            progressMessageLbl.text = "Setting up game";


            // A non-empty team list takes precedence over the flat playerSpecs list, the same
            // choice WaitForHostProcessCo makes. Every slot is reset to -1 here, and the local
            // player's slot gets 1 only after the room is hosted.
            if (param.multiplayerGameSettings.teamSpecs.Count > 0)
            {
                foreach (MultiplayerTeamSpec multiplayerTeamSpec in param.multiplayerGameSettings.teamSpecs)
                {
                    foreach (MultiplayerPlayerSpec multiplayerPlayerSpec in multiplayerTeamSpec.playerSpecs)
                    {
                        multiplayerPlayerSpec.actorNumber = -1;
                    }
                }
            }
            else
            {
                foreach (MultiplayerPlayerSpec multiplayerPlayerSpec in param.multiplayerGameSettings.playerSpecs)
                {
                    multiplayerPlayerSpec.actorNumber = -1;
                }
            }
        }

        progressImg.fillAmount = 0;

        UploadHostGame();

        yield return base.ProcessOpen(parameters);
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Enable and Disable pair the subscription, so upload results reach this window only while it
    /// is enabled.
    /// </summary>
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
    /// There are three outcomes. A live game whose upload succeeded ends here, through a resync or
    /// the continue window. A non-live success hosts the room. Any failure, live or not, shows the
    /// server error, and closing the alert opens LoadGameWindow.
    /// </summary>
    private void InstanceOnonUploadMultiplayerNewGameResult(MultiplayerManager.MultiplayerResult obj)
    {
        Debug.LogFormat("Upload MultiplayerResult - obj: {0}", obj.wasSuccessful);

        // A live game skips hosting once its upload worked; a failed one is shown below.
        if (param.isLiveGame && obj.wasSuccessful)
        {
            if (param.isResync)
            {
                GameNetworkManager.instance.OnHostResyncUploadComplete();
            }
            else
            {
                WindowManager.instance.OpenWindow<ContinueMultiplayerRoomWindow>(new ContinueMultiplayerRoomWindow.Params {isLiveGame = param.isLiveGame});
            }

            return;
        }

        if (obj.wasSuccessful)
        {
            OnUploadComplete();
        }
        else
        {
            WindowManager.instance.OpenWindow<AlertWindow>(
                                                           new AlertWindowParams {message = obj.error, closeFunc = () => { WindowManager.instance.OpenWindow<LoadGameWindow>(); }});
        }
    }

    /// <summary>
    /// The region is written into the settings before the upload, so the uploaded settings carry
    /// the region the network connected to. A null request means no upload was started: an overlay
    /// alert titled Error is shown, and closing it opens HostMultiplayerWindow.
    /// </summary>
    private void UploadHostGame()
    {
        Debug.LogFormat("param.filePath: {0}", param.filePath);
        Debug.LogFormat("region: {0}", GameNetworkManager.instance.GetRegion());

        var saveGameFile = ResourceSingleton<SaveGameManager>.Instance.GetSaveGameFile(param.filePath);

        param.multiplayerGameSettings.serverRegion = GameNetworkManager.instance.GetRegion();
        HTTPRequest request = ResourceSingleton<MultiplayerManager>.Instance.UploadMultiplayerSaveGame(param.multiplayerGameSettings, saveGameFile);

        if (request == null)
        {
            WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams
                                                                  {
                                                                          title = "Error", closeFunc = () => { WindowManager.instance.OpenWindow<HostMultiplayerWindow>(); }
                                                                  });
            return;
        }

        // The progress handler is attached before Send so the bar follows the whole upload.
        request.OnUploadProgress += OnUploadProgress;
        request.Send();
    }

    /// <summary>
    /// Maps bytes sent to a 0..1 fill; for example, 250 of 1000 bytes gives 0.25.
    /// </summary>
    private void OnUploadProgress(HTTPRequest originalrequest, long uploaded, long uploadlength)
    {
        float progress = (float) uploaded / uploadlength;

        progressImg.fillAmount = progress;
    }

    private void OnUploadComplete()
    {
        // Keys are given with empty values; WaitForHostProcessCo sets the real values with
        // SetRoomProperty after hosting.
        var properties = new Dictionary<string, string>
                         {
                                 {"C0", ""},
                                 {"GameID", ""},
                                 {"ScenarioName", ""},
                                 {"ActivePlayerCount", ""},
                                 {"Host", ""},
                                 {"Settings", ""},
        };
        try
        {
            // The 2 and the slot count (the flat list's or the teams') are passed to HostGame; any
            // exception it throws takes the user back to the main menu.
            GameNetworkManager.instance.HostGame(param.multiplayerGameSettings.gameId, 2, param.multiplayerGameSettings.GetPlayerSlotCount(), param.multiplayerGameSettings.isPrivateGame, properties);

            // The wait runs on CoreManager rather than on this window, so it is not tied to this
            // window's object.
            CoreManager.instance.StartCoroutine(WaitForHostProcessCo());
        }
        catch (Exception e)
        {
            WindowManager.instance.OpenWindow<AlertWindow>(new AlertWindowParams
                                                           {
                                                                   message = e.Message, closeFunc = () => { WindowManager.instance.OpenWindow<MainMenuWindow>(); }
                                                           });
        }
    }

    /// <summary>
    /// Polls once per frame until the network is no longer busy. A missing connection then counts
    /// as failure, and the error is shown inside this window rather than as an alert.
    /// </summary>
    private IEnumerator WaitForHostProcessCo()
    {
        while (GameNetworkManager.instance.IsBusy()) yield return null;

        Debug.Log("Error check: " + GameNetworkManager.instance.GetError());

        if (!GameNetworkManager.instance.IsConnected())
        {
            errorGrp.SetActive(true);

            errorLbl.text = "Unable to host game: " + GameNetworkManager.instance.GetError();

            Debug.LogError("Unable to host game: " + GameNetworkManager.instance.GetError());
        }
        else
        {
            // C0 and GameID both carry the game id, and ActivePlayerCount starts at "1" for the
            // host who just created the room.
            GameNetworkManager.instance.SetRoomProperty("C0", param.multiplayerGameSettings.gameId);
            GameNetworkManager.instance.SetRoomProperty("GameID", param.multiplayerGameSettings.gameId);
            GameNetworkManager.instance.SetRoomProperty("ScenarioName", param.multiplayerGameSettings.scenarioName);
            GameNetworkManager.instance.SetRoomProperty("ActivePlayerCount", "1");
            GameNetworkManager.instance.SetRoomProperty("Host", GameNetworkManager.instance.GetMyName());
            GameNetworkManager.instance.SetRoomProperty("AI", "");
            GameNetworkManager.instance.SetRoomProperty("BV", ResourceSingleton<ProjectRomeSettings>.Instance.lastSupportedMultiplayerBundleVersion.ToString());
            GameNetworkManager.instance.SetRoomProperty("V", ResourceSingleton<ProjectRomeSettings>.Instance.lastSupportedMultiplayerVersion);
            // The shared upload buffer is reused for serialising, and only its first len bytes
            // belong to these settings.
            var buffer = ResourceSingleton<SaveGameManager>.Instance.tempMultiplayerUploadBuffer;

            var modIds = new List<string>();

            // Mods that ModManager cannot find are dropped. The rest are converted with
            // ModEntry.GetIdFromScenarioDataUniqueId, for the room copy only.
            foreach (var modId in param.multiplayerGameSettings.modIds)
            {
                var mod = ResourceSingleton<ModManager>.Instance.GetMod(modId);

                if (mod != null)
                {
                    modIds.Add(ModEntry.GetIdFromScenarioDataUniqueId(mod.id));
                }
            }

            if (param.multiplayerGameSettings.teamSpecs.Count > 0)
            {
                var foundSelf = false;

                foreach (MultiplayerTeamSpec multiplayerTeamSpec in param.multiplayerGameSettings.teamSpecs)
                {
                    foreach (MultiplayerPlayerSpec multiplayerPlayerSpec in multiplayerTeamSpec.playerSpecs)
                    {
                        // Every human slot whose lastPlayerName equals LocalNickName gets actor 1,
                        // so duplicate matches all get 1. All other slots, AI included, get -1.
                        if (!multiplayerPlayerSpec.isAI && string.Equals(multiplayerPlayerSpec.lastPlayerName, GameNetworkManager.instance.LocalNickName))
                        {
                            multiplayerPlayerSpec.actorNumber = 1;
                            foundSelf = true;
                        }
                        else
                        {
                            multiplayerPlayerSpec.actorNumber = -1;
                        }
                    }
                }

                // If no name matched, the first human slot gets actor 1, as in the flat-list
                // fallback.
                if (!foundSelf)
                {
                    var assigned = false;

                    // Teams and their slots are walked in order. The inner break stops at the
                    // first human, and the outer break ends the team loop once one is assigned.
                    // With no human slot at all, every slot stays -1.
                    foreach (MultiplayerTeamSpec multiplayerTeamSpec in param.multiplayerGameSettings.teamSpecs)
                    {
                        foreach (MultiplayerPlayerSpec multiplayerPlayerSpec in multiplayerTeamSpec.playerSpecs)
                        {
                            if (multiplayerPlayerSpec.isAI) continue;
                            multiplayerPlayerSpec.actorNumber = 1;
                            assigned = true;
                            break;
                        }

                        if (assigned) break;
                    }
                }
            }
            else
            {
                var foundSelf = false;

                foreach (MultiplayerPlayerSpec multiplayerPlayerSpec in param.multiplayerGameSettings.playerSpecs)
                {
                    if (!multiplayerPlayerSpec.isAI && string.Equals(multiplayerPlayerSpec.lastPlayerName, GameNetworkManager.instance.LocalNickName))
                    {
                        multiplayerPlayerSpec.actorNumber = 1;
                        foundSelf = true;
                    }
                    else
                    {
                        multiplayerPlayerSpec.actorNumber = -1;
                    }
                }

                // Same fallback as the team case: the first non-AI slot in list order gets actor
                // 1.
                if (!foundSelf)
                {
                    foreach (MultiplayerPlayerSpec multiplayerPlayerSpec in param.multiplayerGameSettings.playerSpecs)
                    {
                        if (!multiplayerPlayerSpec.isAI)
                        {
                            multiplayerPlayerSpec.actorNumber = 1;
                            break;
                        }
                    }
                }
            }

            // The converted list is swapped in only for serialisation and the original list is put
            // back, so the settings object keeps its own mod ids.
            var oldMods = param.multiplayerGameSettings.modIds;
            param.multiplayerGameSettings.modIds = modIds;

            var len = SerialiseUtils.GetSerialisation(param.multiplayerGameSettings, buffer);

            param.multiplayerGameSettings.modIds = oldMods;

            // Copying only the len-byte prefix keeps stale buffer bytes out of the Base64 text.
            // Base64 takes 4 characters per 3 bytes, rounded up, so 100 bytes become 136
            // characters.
            var subset = new byte[len];

            Buffer.BlockCopy(buffer, 0, subset, 0, len);
            var base64str = Convert.ToBase64String(subset);

            Debug.LogFormat("settings  buffer len: {0}, str.length: {1}", len, base64str.Length);

            GameNetworkManager.instance.SetRoomProperty("Settings", base64str);

            // The room window opens only after Settings has been set.
            WindowManager.instance.OpenWindow<ContinueMultiplayerRoomWindow>();
        }
    }

    #endregion

    #region UI Event Handling

    public void ClickReturnToMainMenu()
    {
        WindowManager.instance.OpenWindow<MainMenuWindow>();
    }

    #endregion
}

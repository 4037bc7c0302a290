/*
 * Lets the host choose what a multiplayer game is played on and writes the choice into the
 * MultiplayerGameSettings carried by the window params. ProcessOpen stores those params, seeds the
 * random-game counters from any team or player specs already there, and picks a filter from the
 * settings. ChangeFilter clears mapGenerationSettings and calls DrawScenarioRows, which shows
 * either a list of pooled scenario rows, the workshop placeholder, or the random-game panel. The
 * row selection handlers fill in the scenario identity, players, fog of war and victory
 * conditions, save the user, and open HostMultiplayerWindow. In random mode, the count buttons
 * rebuild the spec lists, and confirming the panel records the generated-map settings.
 */
using System.Collections;
using System.Collections.Generic;
using MiroRix;
using MiroRix.UI;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HostMultiplayerChooseScenarioWindowParams : WindowParams
{
    public MultiplayerGameSettings multiplayerGameSettings;
}

public class HostMultiplayerChooseScenarioWindow : ProjectRomeWindow
{
    /// <summary>
    /// These ranges are applied only through the interactable flags that RefreshTeamInfo sets on
    /// the +/- buttons. The click handlers themselves change the counters by one without checking.
    /// </summary>
    private const int MIN_TEAM_COUNT = 1;
    private const int MAX_TEAM_COUNT = 4;
    private const int MIN_TEAM_PLAYER_COUNT = 2;
    private const int MAX_TEAM_PLAYER_COUNT = 4;
    private const int MIN_PVP_PLAYER_COUNT = 2;
    private const int MAX_PVP_PLAYER_COUNT = 8;

    /// <summary>
    /// The counters are seeded in ProcessOpen from the incoming settings and are read by
    /// RefreshMultiplayerPlayerSpecs whenever the spec lists are rebuilt.
    /// </summary>
    private int currentTeamCount = MIN_TEAM_COUNT;
    private int currentTeamPlayerCount = MIN_TEAM_PLAYER_COUNT;
    private int currentPvPPlayerCount = MIN_PVP_PLAYER_COUNT;

    /// <summary>
    /// Chooses which panel and which row list DrawScenarioRows shows.
    /// </summary>
    enum FilterType
    {
        Official,
        Campaign,
        User,
        Workshop,
        Random
    }

    [Header("Rows")]
    public Toggle officialTgl;
    public Toggle campaignTgl;
    public Toggle userMapsTgl;
    public Toggle workshopTgl;
    public Toggle randomTgl;

    [Header("Rows")]
    public Transform resolutionRowHolder;

    public GameObject togglesGrp;
    public GameObject scrollViewGrp;
    /// <summary>
    /// Shown only under the Workshop filter, in place of any scenario list.
    /// </summary>
    public GameObject workshopComingSoonGrp;

    // Random

    [Header("Random")]
    public GameObject randomTeamCountGrp;
    public TextMeshProUGUI randomTeamCountLbl;
    public Button randomIncreaseTeamCountBtn;
    public Button randomDecreaseTeamCountBtn;

    public GameObject randomTeamPlayerCountGrp;
    public TextMeshProUGUI randomTeamPlayerCountLbl;
    public Button randomIncreaseTeamPlayerCountBtn;
    public Button randomDecreaseTeamPlayerCountBtn;

    public GameObject randomPvPPlayerCountGrp;
    public TextMeshProUGUI randomPvpPlayerCountLbl;
    public Button randomIncreasePvPPlayerCountBtn;
    public Button randomDecreasePvPPlayerCountBtn;

    public GameObject randomGameGrp;
    public Toggle randomTeamTgl;
    public Toggle randomPvPTgl;
    /// <summary>
    /// Its onConfirm event is subscribed only while the window is enabled.
    /// </summary>
    public RandomGamePanelUI randomGamePanelUI;

    FilterType filterType;

    /// <summary>
    /// Set in ProcessOpen. Every selection and count handler writes through it, so none of them may
    /// run before the window has opened.
    /// </summary>
    HostMultiplayerChooseScenarioWindowParams param;

    /// <summary>
    /// When true, the random-game specs are built as teams; when false, they are built as a flat
    /// player list.
    /// </summary>
    bool randomIsTeamMode;

    /// <summary>
    /// Both row types are returned, because the Official and Campaign lists use PlaySandbox rows
    /// and the User list uses HostMultiplayer rows.
    /// </summary>
    void ClearScenarioRows()
    {
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<PlaySandboxChooseScenarioRowUI>();
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<HostMultiplayerChooseScenarioRowUI>();
    }

    void DrawScenarioRows()
    {
        ClearScenarioRows();

        // All three panels are hidden first, so each case only needs to switch its own panel back
        // on.
        scrollViewGrp.SetActive(false);
        randomGameGrp.SetActive(false);
        workshopComingSoonGrp.SetActive(false);

        switch (filterType)
        {
            case FilterType.Campaign:
                {
                    scrollViewGrp.SetActive(true);

                    foreach (var coreScenario in ResourceSingleton<ScenarioManager>.Instance.GetCoreScenarios())
                    {
                        // Campaign lists only single-player core scenarios; of those, any with
                        // fewer than two players is skipped, since a one-player map cannot host
                        // several people.
                        if (coreScenario.type != ScenarioGame.Type.Core_Singleplayer) continue;

                        if (coreScenario.scenarioData.players.Count < 2) continue;

                        var row = ResourceSingleton<AssetPoolManager>.Instance.Get<PlaySandboxChooseScenarioRowUI>();
                        row.Init(coreScenario);
                        row.Activate(resolutionRowHolder);
                        row.onSelectCoreScenario += SelectCoreScenario;
                    }
                }
                break;

            case FilterType.Official:
                {
                    scrollViewGrp.SetActive(true);

                    foreach (var coreScenario in ResourceSingleton<ScenarioManager>.Instance.GetCoreScenarios())
                    {
                        if (coreScenario.type != ScenarioGame.Type.Core_Multiplayer) continue;
                        // A scenario is skipped only when both tests hold. A map with one player
                        // slot but at least one team is still listed.
                        if (coreScenario.scenarioData.players.Count < 2 && coreScenario.scenarioData.teams.Count < 1) continue;

                        var row = ResourceSingleton<AssetPoolManager>.Instance.Get<PlaySandboxChooseScenarioRowUI>();
                        row.Init(coreScenario);
                        row.Activate(resolutionRowHolder);

                        row.onSelectCoreScenario += SelectCoreScenario;
                    }
                }
                break;

            case FilterType.User:
                {
                    scrollViewGrp.SetActive(true);
                    // The user scenarios are refreshed before the file list is read, so the rows
                    // come from the refreshed list.
                    ResourceSingleton<ScenarioManager>.Instance.RefreshScenarios(ScenarioGame.Type.User);

                    var scenarioFiles = ResourceSingleton<ScenarioManager>.Instance.GetUserScenarioFiles();
                    // The comparison puts file2 before file1, so the sort is by timestamp
                    // descending and the newest file is listed first.
                    scenarioFiles.Sort((file1, file2) => file2.timestamp.CompareTo(file1.timestamp));

                    foreach (var scenarioFile in scenarioFiles)
                    {
                        var row = ResourceSingleton<AssetPoolManager>.Instance.Get<HostMultiplayerChooseScenarioRowUI>();
                        row.Init(scenarioFile);
                        row.Activate(resolutionRowHolder);

                        row.onSelectFile += SelectScenarioFile;
                    }
                }
                break;

            case FilterType.Workshop:
                // This filter shows only the placeholder and creates no rows.
                workshopComingSoonGrp.SetActive(true);

                break;
            case FilterType.Random:
            {
                randomGameGrp.SetActive(true);

                // Team mode follows the settings: any team spec present means team mode.
                randomIsTeamMode = param.multiplayerGameSettings.teamSpecs.Count > 0;
                // Setting the toggles without notification keeps the OnToggleTeamMode handlers
                // from running, because they would rebuild the spec lists and discard the existing
                // ones.
                randomTeamTgl.SetIsOnWithoutNotify(randomIsTeamMode);
                randomPvPTgl.SetIsOnWithoutNotify(!randomIsTeamMode);
                RefreshTeamInfo();

                // The panel starts from the user's saved map generation settings.
                randomGamePanelUI.Init(ProjectRomeUser.me.mapGenerationSettings, true);
            }
            break;
        }
    }

    /// <summary>
    /// The scenario name and game type come from the ID, and the player layout comes from the core
    /// scenario's data. Fog of war is always switched on for core scenarios, whatever the scenario
    /// data holds.
    /// </summary>
    void SelectCoreScenario(ScenarioID scenarioId)
    {
        Debug.LogFormat("SelectCoreScenario() - scenarioId: {0}", scenarioId);

        var coreScenario = ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(scenarioId);

        param.multiplayerGameSettings.scenarioId = scenarioId;

        param.multiplayerGameSettings.scenarioGameType = scenarioId.GetScenarioGameType();
        param.multiplayerGameSettings.scenarioName = scenarioId.GetName();
        param.multiplayerGameSettings.ProcessScenarioPlayers(coreScenario.scenarioData);
        param.multiplayerGameSettings.fogOfWar = GameSettingFogOfWar.ON;
        // The victory conditions are replaced by one group holding the scenario's
        // NORMAL-difficulty conditions. Adding that group right after Clear is what makes index 0
        // valid in the loop.
        param.multiplayerGameSettings.victoryConditionGroups.Clear();
        param.multiplayerGameSettings.victoryConditionGroups.Add(new ScenarioVictoryConditionGroup());
        foreach (var victoryConditionInfo in coreScenario.scenarioData.GetVictoryConditions(ScenarioDifficulty.NORMAL))
        {
            param.multiplayerGameSettings.victoryConditionGroups[0].victoryConditionInfos.Add(victoryConditionInfo.Clone());
        }

        // The user data is saved before the host window opens, in the same way in all three
        // selection handlers.
        ProjectRomeUser.me.Save();

        WindowManager.instance.OpenWindow<HostMultiplayerWindow>();
    }

    /// <summary>
    /// Unlike core scenarios, a user file is loaded here so that its title and its own fog-of-war
    /// flag can be read.
    /// </summary>
    void SelectScenarioFile(ScenarioFile scenarioFile)
    {
        param.multiplayerGameSettings.scenarioGameType = ScenarioGame.Type.User;
        param.multiplayerGameSettings.scenarioFilename = scenarioFile.filename;

        var scenario = ResourceSingleton<ScenarioManager>.Instance.LoadScenarioGame(scenarioFile);
        param.multiplayerGameSettings.scenarioName = scenario.title;
        Debug.LogFormat("%%% param.multiplayerGameSettings.scenarioName: {0}", param.multiplayerGameSettings.scenarioName);
        param.multiplayerGameSettings.fogOfWar = scenario.scenarioData.isTerritoryFogOfWarEnabled ? GameSettingFogOfWar.ON : GameSettingFogOfWar.OFF;
        param.multiplayerGameSettings.ProcessScenarioPlayers(scenario.scenarioData);
        Debug.LogFormat("%%% param.multiplayerGameSettings.teamSpecs: {0}", param.multiplayerGameSettings.teamSpecs.Count);
        Debug.LogFormat("%%% param.multiplayerGameSettings.playerSpecs: {0}", param.multiplayerGameSettings.playerSpecs.Count);
        param.multiplayerGameSettings.victoryConditionGroups.Clear();
        param.multiplayerGameSettings.victoryConditionGroups.Add(new ScenarioVictoryConditionGroup());
        foreach(var victoryConditionInfo in scenario.scenarioData.GetVictoryConditions(ScenarioDifficulty.NORMAL))
        {
            param.multiplayerGameSettings.victoryConditionGroups[0].victoryConditionInfos.Add(victoryConditionInfo.Clone());
        }

        ProjectRomeUser.me.Save();

        WindowManager.instance.OpenWindow<HostMultiplayerWindow>();
    }

    /// <summary>
    /// A workshop scenario is located by its published file ID, which is used both as the stored
    /// identifier and to find the install folder. The display name comes from the workshop details
    /// title, not from the loaded scenario.
    /// </summary>
    void SelectWorkshopScenarioFile(SteamUGCDetails_t details, string filename)
    {
        param.multiplayerGameSettings.scenarioGameType = ScenarioGame.Type.Workshop;
        param.multiplayerGameSettings.scenarioPublishedFileId = details.m_nPublishedFileId.m_PublishedFileId;

        var folder = ResourceSingleton<WorkshopManager>.Instance.GetWorkshopFolder(details.m_nPublishedFileId);
        var scenario = ResourceSingleton<ScenarioManager>.Instance.LoadScenarioGame(ScenarioGame.Type.Workshop, filename,  folder);

        param.multiplayerGameSettings.scenarioName = details.m_rgchTitle;
        param.multiplayerGameSettings.scenarioFilename = filename;

        Debug.LogFormat("param.multiplayerGameSettings.scenarioFilename: {0}", param.multiplayerGameSettings.scenarioFilename);
        Debug.LogFormat("scenario: {0}", scenario);
        Debug.LogFormat("scenario.scenarioData: {0}", scenario.scenarioData);
        Debug.LogFormat("scenario.scenarioData.players: {0}", scenario.scenarioData.players.PrintList());

        param.multiplayerGameSettings.ProcessScenarioPlayers(scenario.scenarioData);
        param.multiplayerGameSettings.fogOfWar = scenario.scenarioData.isTerritoryFogOfWarEnabled ? GameSettingFogOfWar.ON : GameSettingFogOfWar.OFF;

        param.multiplayerGameSettings.victoryConditionGroups.Clear();
        param.multiplayerGameSettings.victoryConditionGroups.Add(new ScenarioVictoryConditionGroup());
        foreach (var victoryConditionInfo in scenario.scenarioData.GetVictoryConditions(ScenarioDifficulty.NORMAL))
        {
            param.multiplayerGameSettings.victoryConditionGroups[0].victoryConditionInfos.Add(victoryConditionInfo.Clone());
        }

        ProjectRomeUser.me.Save();

        WindowManager.instance.OpenWindow<HostMultiplayerWindow>();
    }

    /// <summary>
    /// Pooled rows are handed back before the base teardown.
    /// </summary>
    public override void FinaliseDestroy()
    {
        ClearScenarioRows();

        base.FinaliseDestroy();
    }

    protected override void Enable()
    {
        randomGamePanelUI.onConfirm += RandomGamePanelUI_onConfirm;

        base.Enable();
    }

    /// <summary>
    /// The workshop search subscription is added in ProcessOpen but removed here, so a later search
    /// result does not reach a disabled window.
    /// </summary>
    protected override void Disable()
    {
        randomGamePanelUI.onConfirm -= RandomGamePanelUI_onConfirm;

        WorkshopManager.onSearchCompleted -= WorkshopManagerOnonSearchCompleted;

        base.Disable();
    }

    void RandomGamePanelUI_onConfirm()
    {
        // The saved settings are changed in place before they are attached to the game settings.
        ProjectRomeUser.me.mapGenerationSettings.terrainGenVersion = 0;

        // A non-null mapGenerationSettings is what ProcessOpen checks to reopen this window on the
        // Random filter.
        param.multiplayerGameSettings.mapGenerationSettings = ProjectRomeUser.me.mapGenerationSettings;
        param.multiplayerGameSettings.scenarioGameType = ScenarioGame.Type.Random;

        // Holds one empty map player spec per multiplayer player spec, in place of any already
        // there.
        ProjectRomeUser.me.mapGenerationSettings.playerSpecs.Clear();
        foreach (var playerSpec in param.multiplayerGameSettings.playerSpecs)
        {
            ProjectRomeUser.me.mapGenerationSettings.playerSpecs.Add(new MapGenerationSettings.PlayerSpec());
        }

        WindowManager.instance.OpenWindow<HostMultiplayerWindow>();
    }

    /// <summary>
    /// Acts only while the Workshop filter is active. It clears the rows and refreshes the workshop
    /// scenarios; it draws no new rows.
    /// </summary>
    void WorkshopManagerOnonSearchCompleted()
    {
        if (filterType != FilterType.Workshop) return;

        ClearScenarioRows();

        ResourceSingleton<ScenarioManager>.Instance.RefreshScenarios(ScenarioGame.Type.Workshop);
    }

    protected override IEnumerator ProcessOpen(WindowParams parameters)
    {
        // The cast throws if the window is opened with any other params type.
        param = (HostMultiplayerChooseScenarioWindowParams)parameters;

        togglesGrp.SetActive(true);

        // The workshop filter is offered only on the Steam platform.
        if (ResourceSingleton<ProjectRomeSettings>.Instance.platformType != ProjectRomeSettings.PlatformType.STEAM)
        {
            workshopTgl.gameObject.SetActive(false);
        }

        WorkshopManager.onSearchCompleted += WorkshopManagerOnonSearchCompleted;
        randomTgl.gameObject.SetActive(false);

        // Example: settings with 3 teams of 2 give 3 and 2 in team mode. With no teams, the
        // counters fall back to 1 and 2.
        currentTeamCount = param.multiplayerGameSettings.teamSpecs.Count;
        randomIsTeamMode = currentTeamCount>0;
        if (currentTeamCount > 0)
        {
            currentTeamPlayerCount = param.multiplayerGameSettings.teamSpecs[0].playerSpecs.Count;
        }
        else
        {
            currentTeamCount = MIN_TEAM_COUNT;
            currentTeamPlayerCount = MIN_TEAM_PLAYER_COUNT;
        }
        // With no player specs, the PvP count starts at 2; with 5 specs, it starts at 5.
        currentPvPPlayerCount = Mathf.Max(MIN_PVP_PLAYER_COUNT, param.multiplayerGameSettings.playerSpecs.Count);

        // The filter is chosen in this order: generated map first, then Workshop, then User, and
        // otherwise Official. This check has to come before ChangeFilter, because ChangeFilter
        // sets mapGenerationSettings to null.
        if (param.multiplayerGameSettings.mapGenerationSettings != null)
        {
            randomTgl.isOn = true;
            ChangeFilter(FilterType.Random);
        }
        else if (param.multiplayerGameSettings.scenarioGameType == ScenarioGame.Type.Workshop)
        {
            workshopTgl.isOn = true;
            ChangeFilter(FilterType.Workshop);
        }
        else if (param.multiplayerGameSettings.scenarioGameType == ScenarioGame.Type.User)
        {
            userMapsTgl.isOn = true;
            ChangeFilter(FilterType.User);
        }
        else
        {
            officialTgl.isOn = true;
            ChangeFilter(FilterType.Official);
        }

        return base.ProcessOpen(parameters);
    }

    protected override void OnRightClick()
    {
        DoBack();
    }

    /// <summary>
    /// Going back leaves the settings untouched here, but anything the count buttons or the panel
    /// already wrote into them is kept.
    /// </summary>
    void DoBack()
    {
        WindowManager.instance.OpenWindow<HostMultiplayerWindow>();
    }

    void ChangeFilter(FilterType filterType)
    {
        this.filterType = filterType;
        // This runs on every filter change, including Random. The settings are only set again when
        // the random panel is confirmed.
        param.multiplayerGameSettings.mapGenerationSettings = null;
        DrawScenarioRows();
    }

    void ChangeTeamMode(bool isOn)
    {
        randomIsTeamMode = isOn;
        RefreshMultiplayerPlayerSpecs();
    }

    /// <summary>
    /// Both lists are cleared and only one is refilled with new, empty specs. For example, team
    /// mode with 2 teams of 3 gives two team specs of three player specs each, while PvP with 4
    /// gives four player specs and no teams.
    /// </summary>
    void RefreshMultiplayerPlayerSpecs()
    {
        param.multiplayerGameSettings.teamSpecs.Clear();
        param.multiplayerGameSettings.playerSpecs.Clear();
        if (randomIsTeamMode)
        {
            for (var i = 0; i < currentTeamCount; i++)
            {
                var teamSpec = new MultiplayerTeamSpec();
                for (var j = 0; j < currentTeamPlayerCount; j++)
                {
                    teamSpec.playerSpecs.Add(new MultiplayerPlayerSpec());
                }
                param.multiplayerGameSettings.teamSpecs.Add(teamSpec);
            }
        }
        else
        {
            for (var i = 0; i < currentPvPPlayerCount; i++)
            {
                param.multiplayerGameSettings.playerSpecs.Add(new MultiplayerPlayerSpec());
            }
        }

        RefreshTeamInfo();
    }

    /// <summary>
    /// Updates panel visibility, the counter labels and the button bounds. For example, a team
    /// count of 4 disables the increase button, and a count of 1 disables the decrease button.
    /// </summary>
    void RefreshTeamInfo()
    {
        randomTeamCountGrp.SetActive(randomIsTeamMode);
        randomTeamPlayerCountGrp.SetActive(randomIsTeamMode);
        randomPvPPlayerCountGrp.SetActive(!randomIsTeamMode);

        randomTeamCountLbl.text = currentTeamCount.ToString();
        randomTeamPlayerCountLbl.text = currentTeamPlayerCount.ToString();
        randomPvpPlayerCountLbl.text = currentPvPPlayerCount.ToString();

        randomIncreaseTeamCountBtn.interactable = currentTeamCount < MAX_TEAM_COUNT;
        randomDecreaseTeamCountBtn.interactable = currentTeamCount > MIN_TEAM_COUNT;

        randomIncreaseTeamPlayerCountBtn.interactable = currentTeamPlayerCount < MAX_TEAM_PLAYER_COUNT;
        randomDecreaseTeamPlayerCountBtn.interactable = currentTeamPlayerCount > MIN_TEAM_PLAYER_COUNT;

        randomIncreasePvPPlayerCountBtn.interactable = currentPvPPlayerCount < MAX_PVP_PLAYER_COUNT;
        randomDecreasePvPPlayerCountBtn.interactable = currentPvPPlayerCount > MIN_PVP_PLAYER_COUNT;
    }

    public void ClickBack()
    {
        DoBack();
    }

    /// <summary>
    /// The filter toggles act only when switched on, so the toggle that is switched off in the
    /// group does not redraw a second time.
    /// </summary>
    public void OnToggleFilterOfficial(bool isOn)
    {
        if(isOn) ChangeFilter(FilterType.Official);
    }

    public void OnToggleFilterCampaign(bool isOn)
    {
        if(isOn) ChangeFilter(FilterType.Campaign);
    }

    public void OnToggleFilterUser(bool isOn)
    {
        if(isOn) ChangeFilter(FilterType.User);
    }

    public void OnToggleFilterWorkshop(bool isOn)
    {
        if(isOn) ChangeFilter(FilterType.Workshop);
    }

    public void OnToggleFilterRandom(bool isOn)
    {
        if(isOn) ChangeFilter(FilterType.Random);
    }

    /// <summary>
    /// Only the toggle being switched on rebuilds the specs, so one mode switch causes a single
    /// rebuild.
    /// </summary>
    public void OnToggleTeamModeTeam(bool isOn)
    {
        if(!isOn) return;
        ChangeTeamMode(true);
    }

    public void OnToggleTeamModePvP(bool isOn)
    {
        if(!isOn) return;
        ChangeTeamMode(false);
    }

    /// <summary>
    /// Each count button changes its counter by one and then rebuilds the specs, which also
    /// refreshes the labels and the bounds of the buttons.
    /// </summary>
    public void ClickIncreaseTeamCount()
    {
        currentTeamCount++;

        RefreshMultiplayerPlayerSpecs();
    }

    public void ClickDecreaseTeamCount()
    {
        currentTeamCount--;

        RefreshMultiplayerPlayerSpecs();
    }

    public void ClickIncreaseTeamPlayerCount()
    {
        currentTeamPlayerCount++;

        RefreshMultiplayerPlayerSpecs();
    }

    public void ClickDecreaseTeamPlayerCount()
    {
        currentTeamPlayerCount--;

        RefreshMultiplayerPlayerSpecs();
    }

    public void ClickIncreasePvPPlayerCount()
    {
        currentPvPPlayerCount++;

        RefreshMultiplayerPlayerSpecs();
    }

    public void ClickDecreasePvPPlayerCount()
    {
        currentPvPPlayerCount--;

        RefreshMultiplayerPlayerSpecs();
    }
}

/*
 * Fills an in-game information panel about the current match: the kind of game, its goals, time
 * limit, measurements, medal or challenge-level thresholds and active mods. Activate rebuilds
 * every section from the global Game state each time the panel opens. InitGame and UnInitGame pair
 * up the event subscriptions and child-panel lifetimes for one game session. Goal rows and mod
 * rows come from an asset pool and are handed back before each redraw, so the row lists must match
 * what sits under the holder transforms. Workshop details may arrive later through an event, and
 * the Click methods are button handlers that open windows or re-run parts of the redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using TMPro;
using UnityEngine.UI;
using Steamworks;
using I2.Loc;


/// <summary>
/// Panel derived from CorePanelUI whose inspector-assigned groups are switched on or off so that
/// only the sections matching the current game are visible.
/// </summary>
public class InfoPanelUI : CorePanelUI {
    /// <summary>
    /// Each of the "Grp" objects under the Mission Info headers is the root of one info section;
    /// RefreshScenarioInfo hides them all before enabling the ones that match the game.
    /// </summary>
    [Header("Mission Info - Campaign")]
    public GameObject campaignGrp;
    public TextMeshProUGUI campaignTitleLbl;
    public TextMeshProUGUI campaignNameLbl;
    public TextMeshProUGUI aiDifficultyLevelLbl;
    /// <summary>
    /// Hidden only for scenarios that ScenarioManager classifies as military; shown for every other
    /// campaign scenario.
    /// </summary>
    public Button campaignLeaderboardBtn;

    [Header("Mission Info - Challenge")]
    public GameObject challengeGrp;
    public TextMeshProUGUI challengeTitleLbl;
    public TextMeshProUGUI challengeDescriptionLbl;

    [Header("Mission Info - Sandbox")]
    public GameObject sandboxGrp;

    [Header("Mission Info - Frontier")]
    public GameObject frontierGrp;
    public TextMeshProUGUI frontierTitleLbl;
    /// <summary>
    /// Shown when the frontier is no longer active; in that case the rank row and the frontier
    /// leaderboard button are hidden.
    /// </summary>
    public GameObject frontierEndedGrp;
    /// <summary>
    /// Best time and best score labels; only the one matching frontierScoreMode is made visible and
    /// filled.
    /// </summary>
    public TextMeshProUGUI frontierBestTimeValueLbl;
    public TextMeshProUGUI frontierBestScoreValueLbl;
    public TextMeshProUGUI frontierRankValueLbl;
    public GameObject frontierTimeScoreGrp;
    public GameObject frontierBestTimeGrp;
    public GameObject frontierBestScoreGrp;
    public GameObject frontierRankGrp;
    public Button frontierLeaderboardBtn;

    [Header("Mission Info - Random")]
    public GameObject randomGrp;
    /// <summary>
    /// Seed and generation labels, filled the same way by both the sandbox and the non-sandbox
    /// random-map branches.
    /// </summary>
    public TextMeshProUGUI randomSeedLbl;
    public TextMeshProUGUI randomSizeLbl;
    public TextMeshProUGUI randomBiomeLbl;
    public TextMeshProUGUI randomWaterLbl;
    public TextMeshProUGUI randomTreesLbl;
    public TextMeshProUGUI randomNaturalResourcesLbl;
    public TextMeshProUGUI randomFishLbl;

    [Header("Mission Info - Workshop")]
    public GameObject workshopGrp;
    public TextMeshProUGUI workshopNameLbl;
    public TextMeshProUGUI workshopCreatorLbl;

    [Header("Mission Info - Map Editor Test")]
    public GameObject mapEditorTestGrp;
    public TextMeshProUGUI mapEditorTestNameLbl;

    [Header("Mission Info - Multiplayer")]
    public GameObject multiplayerGrp;
    /// <summary>
    /// Unity's FormerlySerializedAs lets values serialized under the name scenarioNameLbl load into
    /// this field, so existing scene and prefab references keep resolving.
    /// </summary>
    [FormerlySerializedAs("scenarioNameLbl")]
    public TextMeshProUGUI multiplayerScenarioNameLbl;

    [Header("Time Limit")]
    public GameObject timeLimitGrp;
    /// <summary>
    /// Re-initialised with the game's tick limit on every goal redraw, and closed on both Close and
    /// UnInitGame.
    /// </summary>
    public GameScenarioPanelTimeLimitRowUI timeLimitPanel;

    [Header("Measurements")]
    public GameObject measurementsGrp;
    public GameScenarioPanelMeasurementCashMoneyUI measurementCashMoneyPanel;

    [Header("Mission Goals")]
    public GameObject goalsGrp;
    /// <summary>
    /// Fixed goal panels. RedrawScenarioGoals hides them all first. The boat, building and
    /// resource-storage panels then go through Init, Add and CompleteInit, while the tech, trader
    /// and hold-in-territory panels receive their condition directly.
    /// </summary>
    public GameScenarioPanelDominationUI dominationPanel;
    public GameScenarioPanelCashMoneyBalanceUI cashMoneyBalancePanel;
    public GameScenarioPanelConstructBoatsUI constructBoatsPanel;
    public GameScenarioPanelConstructBuildingsUI constructBuildingsPanel;
    public GameScenarioPanelTechResearchUI techResearchPanel;
    public GameScenarioPanelTraderReputationUI traderReputationPanel;
    public GameScenarioPanelResourceStorageUI resourceStoragePanel;
    /// <summary>
    /// As above, keeps data serialized under objectInTerritoryPanel loading into this field.
    /// </summary>
    [FormerlySerializedAs("objectInTerritoryPanel")]
    public GameScenarioPanelObjectInTerritoryUI holdEntityInTerritoryPanel;
    /// <summary>
    /// Parent transform for every pooled goal row and group separator row.
    /// </summary>
    public Transform victoryConditionGroupRowHolderTfm;
    /// <summary>
    /// Each list records the pooled rows of one type currently under
    /// victoryConditionGroupRowHolderTfm, so ClearVictoryConditionGroupRows can hand exactly those
    /// back to the pool. A row that is activated but not added here would never be returned.
    /// </summary>
    List<GameScenarioVictoryCashMoneyBalanceRowUI> cashMoneyBalanceRowUIs = new List<GameScenarioVictoryCashMoneyBalanceRowUI>();
    List<GameScenarioVictoryConstructBuildingsRowUI> constructBuildingsRowUIs = new List<GameScenarioVictoryConstructBuildingsRowUI>();
    List<GameScenarioVictoryDominationRowUI> dominationRowUIs = new List<GameScenarioVictoryDominationRowUI>();
    List<GameScenarioVictoryRecoverCrashedColonyShipRowUI> recoverCrashedColonyShipRowUIs = new List<GameScenarioVictoryRecoverCrashedColonyShipRowUI>();
    List<GameScenarioVictoryMostCashMoneyRowUI> mostCashMoneyRowUIs = new List<GameScenarioVictoryMostCashMoneyRowUI>();
    List<GameScenarioVictoryMostVictoryPointsRowUI> mostVictoryPointsRowUIs = new List<GameScenarioVictoryMostVictoryPointsRowUI>();
    List<GameScenarioVictoryFulfilMarketContractsRowUI> fulfilMarketContractRowUIs = new List<GameScenarioVictoryFulfilMarketContractsRowUI>();
    List<GameScenarioVictoryResourceStorageRowUI> resourceStorageRowUIs = new List<GameScenarioVictoryResourceStorageRowUI>();
    List<GameScenarioVictoryGroupSepRowUI> groupSepRowUIs = new List<GameScenarioVictoryGroupSepRowUI>();

    [Header("Challenge Goals")]
    public GameObject challengeGoalsGrp;
    /// <summary>
    /// One goal view per challenge id 0 to 3; RefreshScenarioInfo hides all four and shows only the
    /// one whose id matches.
    /// </summary>
    public GameScenarioPanelChallenge0GoalsUI challenge0GoalsUI;
    public GameScenarioPanelChallenge1GoalsUI challenge1GoalsUI;
    public GameScenarioPanelChallenge2GoalsUI challenge2GoalsUI;
    public GameScenarioPanelChallenge3GoalsUI challenge3GoalsUI;

    [Header("Medals")]
    public GameObject medalsGrp;
    /// <summary>
    /// Rows for the medal time boundaries; each is shown only when the victory data holds a time
    /// for its medal.
    /// </summary>
    public GameScenarioPanelMedalTimeRowUI goldMedalTimeRowUI;
    public GameScenarioPanelMedalTimeRowUI silverMedalTimeRowUI;
    public GameScenarioPanelMedalTimeRowUI bronzeMedalTimeRowUI;

    [Header("Challenge Levels")]
    public GameObject challengeLevelsGrp;
    /// <summary>
    /// Initialised with level index 0, 1 and 2 and the time limit of the achievement at that
    /// position in the challenge's achievement list.
    /// </summary>
    public GameScenarioPanelChallengeLevelRowUI legendaryTimeRowUI;
    public GameScenarioPanelChallengeLevelRowUI championTimeRowUI;
    public GameScenarioPanelChallengeLevelRowUI expertTimeRowUI;

    [Header("Mods")]
    public GameObject modsGrp;
    /// <summary>
    /// Parent for pooled active-mod rows; ClearActiveMods resets pooled items by row type, not by
    /// this holder.
    /// </summary>
    public Transform modRowHolderTfm;
    /// <summary>
    /// Shown when at least one listed mod has the default entry type, offering a codex reload.
    /// </summary>
    public GameObject modReloadCodexGrp;
    /// <summary>
    /// Visible only while dev tools are on; OnDevModeToggled drives it.
    /// </summary>
    public GameObject modShowDetailTextureGrp;
    /// <summary>
    /// Receives the debug texture description written by ClickShowDebugMainDetailTexture.
    /// </summary>
    public TextMeshProUGUI detailTextureButtonTxt;

    public override void Activate(float customRefreshDelay = -1f)
    {
        // The sections are rebuilt after the base activation on every open, so the panel reflects
        // the current Game state rather than what it showed last time.
        base.Activate(customRefreshDelay);

        RefreshScenarioInfo();
        RedrawScenarioGoals();
        DrawMedalTimeRows();
        DrawActiveMods();
        // The devToolsToggled listener only reacts to later toggles, so the current dev-tools
        // state is applied here directly each time the panel opens.
        OnDevModeToggled(ResourceSingleton<DevTools>.Instance.isOn);
    }

    public override void InitGame()
    {
        // Subscriptions made here are removed in UnInitGame. The two calls must come in pairs,
        // since a second += would attach the handler twice.
        WorkshopManager.onDetailsUpdated += WorkshopManager_onDetailsUpdated;
        // Of the child panels, only the challenge goal views get InitGame here; the others are
        // only un-initialised in UnInitGame.
        challenge0GoalsUI.InitGame();
        challenge1GoalsUI.InitGame();
        challenge2GoalsUI.InitGame();
        challenge3GoalsUI.InitGame();

        GameEventAggregator.Listen(this, "ACHIEVEMENT_ACHIEVED", OnAchievementAchieved);
        GameEventAggregator.Listen<bool>(this, "devToolsToggled", OnDevModeToggled);

        base.InitGame();
    }

    public override void UnInitGame()
    {
        // Child panels are torn down first, then the event subscriptions are removed, and the base
        // UnInitGame runs last.
        dominationPanel.UnInitGame();
        cashMoneyBalancePanel.UnInitGame();
        constructBoatsPanel.UnInitGame();
        constructBuildingsPanel.UnInitGame();
        techResearchPanel.UnInitGame();
        traderReputationPanel.UnInitGame();
        resourceStoragePanel.UnInitGame();
        // The time-limit panel is closed rather than un-initialised, which is the same call Close
        // makes.
        timeLimitPanel.Close();
        challenge0GoalsUI.UnInitGame();
        challenge1GoalsUI.UnInitGame();
        challenge2GoalsUI.UnInitGame();
        challenge3GoalsUI.UnInitGame();

        WorkshopManager.onDetailsUpdated -= WorkshopManager_onDetailsUpdated;
        GameEventAggregator.StopListening(this, "ACHIEVEMENT_ACHIEVED");
        GameEventAggregator.StopListening(this, "devToolsToggled");

        base.UnInitGame();
    }

    public override void Close()
    {
        // Closes the time-limit child panel before the base close runs.
        timeLimitPanel.Close();

        base.Close();
    }

    /// <summary>
    /// WorkshopManager raises this for every item it queries; only this map's details fill the
    /// labels.
    /// </summary>
    void WorkshopManager_onDetailsUpdated(SteamUGCDetails_t obj)
    {
        // Compares against the current map's id at the moment the event fires, so replies about
        // other items are ignored.
        if (obj.m_nPublishedFileId.m_PublishedFileId == Game.instance.publishedFileId)
        {
            RefreshWorkshopInfo(obj);
        }
    }

    void OnAchievementAchieved()
    {
        // An achievement can change what the info sections display, so the whole info refresh
        // re-runs; goals, medals and mods are not redrawn.
        RefreshScenarioInfo();
    }

    void OnDevModeToggled(bool isOn)
    {
        // Only toggles the debug-texture button group; the rest of the panel ignores dev mode.
        modShowDetailTextureGrp.SetActive(isOn);
    }

    /// <summary>
    /// Chooses which info section to show. Branches are checked in a fixed order: sandbox (plus
    /// random details for a random map), challenge, frontier, random map, workshop map, map-editor
    /// test, non-coop multiplayer, then a named campaign scenario. The first match wins, so a
    /// workshop map played as a frontier shows the frontier section. When no branch matches, every
    /// section stays hidden.
    /// </summary>
    void RefreshScenarioInfo()
    {
        // Everything starts hidden, so a section left from an earlier activation cannot stay
        // visible after the game type changes.
        campaignGrp.SetActive(false);
        challengeGrp.SetActive(false);
        sandboxGrp.SetActive(false);
        frontierGrp.SetActive(false);
        randomGrp.SetActive(false);
        workshopGrp.SetActive(false);
        mapEditorTestGrp.SetActive(false);
        multiplayerGrp.SetActive(false);
        challengeGoalsGrp.SetActive(false);
        challengeLevelsGrp.SetActive(false);

        if (Game.instance.isSandbox)
        {
            sandboxGrp.SetActive(true);
            // Sandbox games always show the sandbox section, adding the random-map details only
            // when the scenario id is the random sentinel.
            if (Game.instance.scenarioData.scenarioId == ScenarioID._RANDOM)
            {
                randomGrp.SetActive(true);
                // The seed is shown as its plain number, without localisation.
                randomSeedLbl.text = Game.instance.settings.seed.ToString();
                // The key is built from the enum's integer value; for example, sizeType 2 gives
                // key RandomMap_Size2. That translation is then used as a format string with the
                // numeric size from GetSize inserted.
                randomSizeLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Size{0}", (int)Game.instance.mapGenerationSettings.sizeType)).FormatString(Game.instance.mapGenerationSettings.GetSize().ToString());
                // The remaining labels use the same key-plus-enum-value pattern without extra
                // formatting.
                randomBiomeLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Biome{0}", (int)Game.instance.mapGenerationSettings.biomeType));
                randomWaterLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Water{0}", (int)Game.instance.mapGenerationSettings.waterAmountType));
                randomTreesLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Trees{0}", (int)Game.instance.mapGenerationSettings.treeAmountType));
                randomNaturalResourcesLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_NaturalResources{0}", (int)Game.instance.mapGenerationSettings.naturalResourceAmountType));
                randomFishLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Fish{0}", (int)Game.instance.mapGenerationSettings.fishAmountType));
            }
        }
        else
        {
            // Challenge mode takes precedence over every other non-sandbox section and also turns
            // on the challenge goals group.
            if (Game.instance.isChallengeEnabled)
            {
                challengeGrp.SetActive(true);
                challengeGoalsGrp.SetActive(true);
                int challengeId;
                // Maps the scenario id to a challenge id; only scenarios listed in
                // scenarioChallengeDict count as known challenges.
                if (ChallengeData.scenarioChallengeDict.TryGetValue(Game.instance.scenarioData.scenarioId, out challengeId))
                {
                    // Title and task text come from keys built around the challenge id, e.g. id 2
                    // reads Challenge_2_Name and Challenge_2_Task.
                    challengeTitleLbl.text = LocalizationManager.GetTranslation(string.Format("Challenge_{0}_Name", challengeId));
                    challengeDescriptionLbl.text = LocalizationManager.GetTranslation(string.Format("Challenge_{0}_Task", challengeId));
                    // The challenge's achievement list is read at positions 0, 1 and 2, and each
                    // achievement must be present in timeLimitDict, because the dictionary
                    // indexers are used without checks.
                    legendaryTimeRowUI.Init(0, AchievementTimeLimits.timeLimitDict[ChallengeData.challengeAchievementDict[challengeId][0]]);
                    championTimeRowUI.Init(1, AchievementTimeLimits.timeLimitDict[ChallengeData.challengeAchievementDict[challengeId][1]]);
                    expertTimeRowUI.Init(2, AchievementTimeLimits.timeLimitDict[ChallengeData.challengeAchievementDict[challengeId][2]]);

                    // All four goal views are hidden before the matching one is initialised and
                    // shown. A challenge id above 3 leaves them all hidden while still showing the
                    // level rows.
                    challenge0GoalsUI.gameObject.SetActive(false);
                    challenge1GoalsUI.gameObject.SetActive(false);
                    challenge2GoalsUI.gameObject.SetActive(false);
                    challenge3GoalsUI.gameObject.SetActive(false);

                    switch (challengeId)
                    {
                        case 0:
                            challenge0GoalsUI.Init(BoatID.Clipper, 1);
                            challenge0GoalsUI.gameObject.SetActive(true);
                            break;
                        case 1:
                            challenge1GoalsUI.Init();
                            challenge1GoalsUI.gameObject.SetActive(true);
                            break;
                        case 2:
                            challenge2GoalsUI.Init();
                            challenge2GoalsUI.gameObject.SetActive(true);
                            break;
                        case 3:
                            challenge3GoalsUI.Init();
                            challenge3GoalsUI.gameObject.SetActive(true);
                            break;
                        default:
                            break;
                    }

                    // The level rows are shown only on this known-challenge path.
                    challengeLevelsGrp.SetActive(true);
                }
                else
                {
                    // For an unknown scenario, an error title is shown and the method returns
                    // early. The challenge groups stay on with empty goals, and the level rows
                    // stay hidden.
                    challengeTitleLbl.text = "Error: Unknown Challenge";
                    challengeDescriptionLbl.text = "";
                    return;
                }
                
            }
            else if (!string.IsNullOrEmpty(Game.instance.activeFrontierId))
            {
                // A non-empty active frontier id selects the frontier section.
                frontierGrp.SetActive(true);

                // The title reads as the translated "Frontiers" text, a dash, then the title
                // derived from the frontier id.
                frontierTitleLbl.text = "{0} - {1}".FormatString(LocalizationManager.GetTranslation("Frontiers"), Game.instance.activeFrontierId.ToFrontierTitle());

                // An ended frontier shows the ended marker and hides both the rank row and the
                // leaderboard button.
                bool isActive = Game.instance.activeFrontierId.IsActiveFrontier();
                frontierEndedGrp.SetActive(!isActive);

                frontierTimeScoreGrp.gameObject.SetActive(true);
                // Only the best-time or the best-score row is shown, depending on
                // frontierScoreMode; a mode matching neither enum value leaves both hidden.
                frontierBestTimeGrp.gameObject.SetActive(Game.instance.frontierScoreMode == (int)Game.FrontierScoreMode.Time);
                frontierBestScoreGrp.gameObject.SetActive(Game.instance.frontierScoreMode == (int)Game.FrontierScoreMode.Score);

                frontierRankGrp.gameObject.SetActive(isActive);
                frontierLeaderboardBtn.gameObject.SetActive(isActive);

                // This player's leaderboard entry, which may be null. It serves as the fallback
                // for the best value and as the only source for the rank.
                HighScoreEntry myScore = ResourceSingleton<HighScoreManager>.Instance.GetMyScore(Game.instance.activeFrontierId.ToFrontierRankingsId());

                // The player's stored best value for this frontier's rankings id. In score mode it
                // holds the inverted score described below.
                int bestFrontierTime = ProjectRomeUser.me.GetBestFrontierTime(Game.instance.activeFrontierId.ToFrontierRankingsId());

                // A value of -1 or less means no stored record, so the leaderboard entry is used
                // instead.
                if(bestFrontierTime > -1)
                {
                    if (Game.instance.frontierScoreMode == (int)Game.FrontierScoreMode.Time)
                    {
                        // Time mode formats the value as a wordy game time.
                        frontierBestTimeValueLbl.text = bestFrontierTime.FormatGameTimeWordy();
                        
                    }
                    else
                    {
                        // Score mode stores int.MaxValue minus the score, so subtracting from
                        // int.MaxValue again restores it: a stored 2147483547 shows as $100.
                        frontierBestScoreValueLbl.text = "${0}".FormatString((int.MaxValue - bestFrontierTime).ToString());
                    }
                }
                else
                {
                    // With neither a stored best nor a leaderboard entry, the visible label shows
                    // "-".
                    if (myScore != null)
                    {
                        int score;
                        // The leaderboard score arrives as a string. It is decoded the same way as
                        // the stored value, and anything that does not parse as an int shows "-".
                        if (int.TryParse(myScore.Score, out score))
                        {
                            if (Game.instance.frontierScoreMode == (int)Game.FrontierScoreMode.Time)
                            {
                                frontierBestTimeValueLbl.text = score.FormatGameTimeWordy();
                            }
                            else
                            {
                                frontierBestScoreValueLbl.text = "${0}".FormatString((int.MaxValue - score).ToString());
                            }
                        }
                        else
                        {
                            (Game.instance.frontierScoreMode == (int)Game.FrontierScoreMode.Time ? frontierBestTimeValueLbl : frontierBestScoreValueLbl).text = "-";
                        }
                    }
                    else
                    {
                        (Game.instance.frontierScoreMode == (int)Game.FrontierScoreMode.Time ? frontierBestTimeValueLbl : frontierBestScoreValueLbl).text = "-";
                    }
                }

                if (myScore != null)
                {
                    // The rank shows as "#" followed by the leaderboard rank, or "-" when there is
                    // no entry.
                    frontierRankValueLbl.text = "#{0}".FormatString(myScore.Rank.ToString());
                }
                else
                {
                    frontierRankValueLbl.text = "-";
                }
            }
            else if (Game.instance.scenarioData.scenarioId == ScenarioID._RANDOM)
            {
                // Non-sandbox random maps show the same random details as the sandbox branch, but
                // without the sandbox section.
                randomGrp.SetActive(true);
                randomSeedLbl.text = Game.instance.settings.seed.ToString();
                randomSizeLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Size{0}", (int)Game.instance.mapGenerationSettings.sizeType)).FormatString(Game.instance.mapGenerationSettings.GetSize().ToString());
                randomBiomeLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Biome{0}", (int)Game.instance.mapGenerationSettings.biomeType));
                randomWaterLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Water{0}", (int)Game.instance.mapGenerationSettings.waterAmountType));
                randomTreesLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Trees{0}", (int)Game.instance.mapGenerationSettings.treeAmountType));
                randomNaturalResourcesLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_NaturalResources{0}", (int)Game.instance.mapGenerationSettings.naturalResourceAmountType));
                randomFishLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Fish{0}", (int)Game.instance.mapGenerationSettings.fishAmountType));
            }
            else if (Game.instance.publishedFileId > 0)
            {
                // A positive published file id marks a workshop map.
                workshopGrp.SetActive(true);
                SteamUGCDetails_t details;
                // Cached details fill the labels at once. Otherwise placeholders are shown and a
                // query is sent, and WorkshopManager_onDetailsUpdated fills the labels when that
                // item's details arrive.
                if (ResourceSingleton<WorkshopManager>.Instance.TryGetDetailExists(Game.instance.publishedFileId, out details))
                {
                    RefreshWorkshopInfo(details);
                }
                else
                {
                    workshopNameLbl.text = "...";
                    workshopCreatorLbl.text = "...";
                    ResourceSingleton<WorkshopManager>.Instance.QueryItem(Game.instance.publishedFileId);
                }
            }
            else if (Game.instance.isScenarioTest)
            {
                // A map-editor test run shows the title of the scenario game being tested.
                mapEditorTestGrp.SetActive(true);
                mapEditorTestNameLbl.text = Game.instance.currentGameplayScenarioGame.title;
            }
            else if (Game.instance.networkMode != Game.NetworkMode.Offline &&
                CustomEnumExt.GetScenarioGameType(Game.instance.scenarioData.scenarioId) != ScenarioGame.Type.Core_Multiplayer_Coop1)
            {
                // Online games show the multiplayer section, except for co-op campaign types.
                // Those fall through to the campaign branch and get their co-op title there.
                multiplayerGrp.SetActive(true);
                multiplayerScenarioNameLbl.text = Game.instance.multiplayerGameSettings.scenarioName;
            }
            else if (Game.instance.scenarioData.scenarioId != ScenarioID._NO_SCENARIO &&
                     Game.instance.scenarioData.scenarioId != ScenarioID._UNASSIGNED &&
                     Game.instance.scenarioData.scenarioId != ScenarioID._RANDOM)
            {
                // Reached only for a real scenario id, because the no-scenario, unassigned and
                // random sentinels are excluded.
                campaignGrp.SetActive(true);
                // The title starts hidden and is shown only for the core, DLC and co-op scenario
                // types, each with its own translated mission-number format. Any other type shows
                // just the name.
                campaignTitleLbl.gameObject.SetActive(false);
                switch(CustomEnumExt.GetScenarioGameType(Game.instance.scenarioData.scenarioId))
                {
                    case ScenarioGame.Type.Core:
                        campaignTitleLbl.gameObject.SetActive(true);
                        campaignTitleLbl.text = LocalizationManager.GetTranslation("CampaignMissionTitleNumber").FormatString(ResourceSingleton<ScenarioManager>.Instance.GetScenarioIdNumber(Game.instance.scenarioData.scenarioId));
                        break;
                    case ScenarioGame.Type.Core_DLC1:
                        campaignTitleLbl.gameObject.SetActive(true);
                        campaignTitleLbl.text = LocalizationManager.GetTranslation("DLCCampaignMissionTitleNumber").FormatString(ResourceSingleton<ScenarioManager>.Instance.GetScenarioIdNumber(Game.instance.scenarioData.scenarioId));
                        break;
                    case ScenarioGame.Type.Core_Multiplayer_Coop1:
                        campaignTitleLbl.gameObject.SetActive(true);
                        campaignTitleLbl.text = LocalizationManager.GetTranslation("CoopCampaignMissionTitleNumber").FormatString(ResourceSingleton<ScenarioManager>.Instance.GetScenarioIdNumber(Game.instance.scenarioData.scenarioId));
                        break;
                }
                    
                // The scenario name is looked up from its id, whatever the scenario type.
                campaignNameLbl.text = Lexicon.GetName(Game.instance.scenarioData.scenarioId);
                // The leaderboard button follows ScenarioManager's military check, while the
                // difficulty label follows the scenario data's own IsMilitary check.
                campaignLeaderboardBtn.gameObject.SetActive(!ResourceSingleton<ScenarioManager>.Instance.IsMilitaryScenario(Game.instance.scenarioData.scenarioId));
                if (Game.instance.scenarioData.IsMilitary())
                {
                    aiDifficultyLevelLbl.gameObject.SetActive(true);
                    aiDifficultyLevelLbl.text = Lexicon.GetName(Game.instance.scenarioData.difficulty);
                }
                else
                {
                    aiDifficultyLevelLbl.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Fills the workshop name and creator from item details. With the name-only flag,
    /// SteamFriends.RequestUserInformation returns false when the owner's persona name is already
    /// known, so the name is read at once. True means a lookup was started, and the label keeps
    /// "..." until this method runs again, for example on the next Activate.
    /// </summary>
    void RefreshWorkshopInfo(SteamUGCDetails_t details)
    {
        workshopNameLbl.text = details.m_rgchTitle;
        if (!SteamFriends.RequestUserInformation(new CSteamID(details.m_ulSteamIDOwner), true))
        {
            workshopCreatorLbl.text = SteamFriends.GetFriendPersonaName(new CSteamID(details.m_ulSteamIDOwner));
        }
        else
        {
            workshopCreatorLbl.text = "...";
        }
    }

    /// <summary>
    /// Returns every pooled goal row and separator to the pool, then empties each list. It runs at
    /// the start of each goal redraw; without it, rows from the previous draw would stay under the
    /// holder beside the new ones.
    /// </summary>
    void ClearVictoryConditionGroupRows()
    {
        int x = cashMoneyBalanceRowUIs.Count;
        // x-- > 0 walks the indexes from Count-1 down to 0; with Count 3 it visits 2, 1, 0, and
        // with Count 0 the body never runs.
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(cashMoneyBalanceRowUIs[x]);
        }
        cashMoneyBalanceRowUIs.Clear();

        x = constructBuildingsRowUIs.Count;
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(constructBuildingsRowUIs[x]);
        }
        constructBuildingsRowUIs.Clear();

        x = dominationRowUIs.Count;
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(dominationRowUIs[x]);
        }
        dominationRowUIs.Clear();

        x = recoverCrashedColonyShipRowUIs.Count;
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(recoverCrashedColonyShipRowUIs[x]);
        }
        recoverCrashedColonyShipRowUIs.Clear();

        x = mostCashMoneyRowUIs.Count;
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(mostCashMoneyRowUIs[x]);
        }
        mostCashMoneyRowUIs.Clear();

        x = mostVictoryPointsRowUIs.Count;
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(mostVictoryPointsRowUIs[x]);
        }
        mostVictoryPointsRowUIs.Clear();

        x = fulfilMarketContractRowUIs.Count;
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(fulfilMarketContractRowUIs[x]);
        }
        fulfilMarketContractRowUIs.Clear();

        x = resourceStorageRowUIs.Count;
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(resourceStorageRowUIs[x]);
        }
        resourceStorageRowUIs.Clear();

        x = groupSepRowUIs.Count;
        while (x-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(groupSepRowUIs[x]);
        }
        groupSepRowUIs.Clear();
    }

    /// <summary>
    /// Rebuilds the goal section from Game.instance.victoryData. Fixed panels are hidden and reset,
    /// and pooled rows are cleared and redrawn from the conditions. The aggregating panels are then
    /// completed, and the time limit and measurements sections follow.
    /// </summary>
    void RedrawScenarioGoals()
    {
        dominationPanel.gameObject.SetActive(false);
        cashMoneyBalancePanel.gameObject.SetActive(false);
        constructBoatsPanel.gameObject.SetActive(false);
        constructBuildingsPanel.gameObject.SetActive(false);
        techResearchPanel.gameObject.SetActive(false);
        traderReputationPanel.gameObject.SetActive(false);
        resourceStoragePanel.gameObject.SetActive(false);
        holdEntityInTerritoryPanel.gameObject.SetActive(false);

        // Goals are hidden in challenge games, which use the challenge goal views, and when the
        // flat victoryConditions list is empty.
        goalsGrp.SetActive(!Game.instance.isChallengeEnabled && Game.instance.victoryData.victoryConditions.Count > 0);
        // These three panels are reset before conditions are added to them and finished with
        // CompleteInit after the loops, so that Init, Add, CompleteInit order must hold.
        constructBoatsPanel.Init();
        constructBuildingsPanel.Init();
        resourceStoragePanel.Init();

        Debug.LogFormat("Game.instance.victoryData.victoryConditions: {0}", Game.instance.victoryData.victoryConditions.PrintList());
        Debug.LogFormat("Game.instance.victoryData.victoryConditionGroups: {0}", Game.instance.victoryData.victoryConditionGroups.PrintList());

        ClearVictoryConditionGroupRows();

        // When condition groups exist, they drive the layout; otherwise the flat condition list is
        // used. Only the flat path handles Construct_Boat, Researched_Tech, Trader_Reputation and
        // Hold_Entity_In_Territory; in the grouped path those types draw nothing.
        if (Game.instance.victoryData.victoryConditionGroups != null)
        {
            // A separator row goes before every group except the first, so three groups produce
            // two separators.
            bool isFirst = true;
            foreach (ScenarioVictoryConditionGroup group in Game.instance.victoryData.victoryConditionGroups)
            {
                if (!isFirst)
                {
                    GameScenarioVictoryGroupSepRowUI groupSepRowUI;
                    groupSepRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryGroupSepRowUI>();
                    groupSepRowUI.Activate(victoryConditionGroupRowHolderTfm);

                    groupSepRowUIs.Add(groupSepRowUI);
                }

                isFirst = false;

                foreach (ScenarioVictoryConditionInfo victoryConditionInfo in group.victoryConditionInfos)
                {
                    // typeId chooses both the row type and the cast. The info must be the matching
                    // subclass, otherwise "as" hands null to Init.
                    switch (victoryConditionInfo.typeId)
                    {
                        case ScenarioVictoryID.Domination:
                            GameScenarioVictoryDominationRowUI dominationRowUI;
                            dominationRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryDominationRowUI>();
                            // Each row is initialised before Activate parents it under the holder,
                            // then recorded in its list so the next clear can return it.
                            dominationRowUI.Init(victoryConditionInfo as ScenarioVictoryDominationInfo);
                            dominationRowUI.Activate(victoryConditionGroupRowHolderTfm);

                            dominationRowUIs.Add(dominationRowUI);
                            break;
                        case ScenarioVictoryID.Cash_Money_Balance:
                            GameScenarioVictoryCashMoneyBalanceRowUI cashMoneyRowUI;
                            cashMoneyRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryCashMoneyBalanceRowUI>();
                            cashMoneyRowUI.Init(victoryConditionInfo as ScenarioVictoryCashMoneyBalanceInfo);
                            cashMoneyRowUI.Activate(victoryConditionGroupRowHolderTfm);

                            cashMoneyBalanceRowUIs.Add(cashMoneyRowUI);
                            break;
                        case ScenarioVictoryID.Construct_Building:
                            GameScenarioVictoryConstructBuildingsRowUI constructBuildingRowUI;
                            constructBuildingRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryConstructBuildingsRowUI>();
                            constructBuildingRowUI.Init(victoryConditionInfo as ScenarioVictoryConstructBuildingsInfo);
                            constructBuildingRowUI.Activate(victoryConditionGroupRowHolderTfm);

                            constructBuildingsRowUIs.Add(constructBuildingRowUI);
                            break;
                        case ScenarioVictoryID.Recover_Crashed_Colony_Ship:
                            GameScenarioVictoryRecoverCrashedColonyShipRowUI recoverCrashedShipRowUI;
                            recoverCrashedShipRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryRecoverCrashedColonyShipRowUI>();
                            recoverCrashedShipRowUI.Init(victoryConditionInfo as ScenarioVictoryRecoverCrashedColonyShipInfo);
                            recoverCrashedShipRowUI.Activate(victoryConditionGroupRowHolderTfm);

                            recoverCrashedColonyShipRowUIs.Add(recoverCrashedShipRowUI);
                            break;
                        case ScenarioVictoryID.Fulfil_Supply_Task:
                            GameScenarioVictoryFulfilMarketContractsRowUI fulfilMarketContractRowUI;
                            fulfilMarketContractRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryFulfilMarketContractsRowUI>();
                            fulfilMarketContractRowUI.Init(victoryConditionInfo as ScenarioVictoryFulfilMarketContractsInfo);
                            fulfilMarketContractRowUI.Activate(victoryConditionGroupRowHolderTfm);

                            fulfilMarketContractRowUIs.Add(fulfilMarketContractRowUI);
                            break;
                        case ScenarioVictoryID.Resource_Storage:
                            GameScenarioVictoryResourceStorageRowUI resourceStorageRowUI;
                            resourceStorageRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryResourceStorageRowUI>();
                            resourceStorageRowUI.Init(victoryConditionInfo as ScenarioVictoryResourceStorageInfo);
                            resourceStorageRowUI.Activate(victoryConditionGroupRowHolderTfm);

                            resourceStorageRowUIs.Add(resourceStorageRowUI);
                            break;
                        case ScenarioVictoryID.Most_Cash_Money:
                            GameScenarioVictoryMostCashMoneyRowUI mostCashMoneyRowUI;
                            mostCashMoneyRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryMostCashMoneyRowUI>();
                            mostCashMoneyRowUI.Init(victoryConditionInfo as ScenarioVictoryMostCashMoneyInfo);
                            mostCashMoneyRowUI.Activate(victoryConditionGroupRowHolderTfm);

                            mostCashMoneyRowUIs.Add(mostCashMoneyRowUI);
                            break;
                        case ScenarioVictoryID.Most_Victory_Points:
                            GameScenarioVictoryMostVictoryPointsRowUI mostVictoryPointsRowUI;
                            mostVictoryPointsRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryMostVictoryPointsRowUI>();
                            mostVictoryPointsRowUI.Init(victoryConditionInfo as ScenarioVictoryMostVictoryPointsInfo);
                            mostVictoryPointsRowUI.Activate(victoryConditionGroupRowHolderTfm);

                            mostVictoryPointsRowUIs.Add(mostVictoryPointsRowUI);
                            break;
                    }
                }
            }
        }
        else
        {
            // Flat path: no separators. Pooled rows are drawn as in the grouped path, while boat,
            // tech, trader and hold-in-territory conditions go to the fixed panels.
            foreach (ScenarioVictoryConditionInfo victoryConditionInfo in Game.instance.victoryData.victoryConditions)
            {
                switch (victoryConditionInfo.typeId)
                {
                    case ScenarioVictoryID.Domination:
                        GameScenarioVictoryDominationRowUI dominationRowUI;
                        dominationRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryDominationRowUI>();
                        dominationRowUI.Init(victoryConditionInfo as ScenarioVictoryDominationInfo);
                        dominationRowUI.Activate(victoryConditionGroupRowHolderTfm);

                        dominationRowUIs.Add(dominationRowUI);
                        break;
                    case ScenarioVictoryID.Cash_Money_Balance:
                        GameScenarioVictoryCashMoneyBalanceRowUI cashMoneyRowUI;
                        cashMoneyRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryCashMoneyBalanceRowUI>();
                        cashMoneyRowUI.Init(victoryConditionInfo as ScenarioVictoryCashMoneyBalanceInfo);
                        cashMoneyRowUI.Activate(victoryConditionGroupRowHolderTfm);

                        cashMoneyBalanceRowUIs.Add(cashMoneyRowUI);
                        break;
                    case ScenarioVictoryID.Construct_Boat:
                        // Several boat conditions may be added; the panel is finished by
                        // CompleteInit after the loop.
                        constructBoatsPanel.Add(victoryConditionInfo as ScenarioVictoryConstructBoatsInfo);
                        break;
                    case ScenarioVictoryID.Construct_Building:
                        GameScenarioVictoryConstructBuildingsRowUI constructBuildingRowUI;
                        constructBuildingRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryConstructBuildingsRowUI>();
                        constructBuildingRowUI.Init(victoryConditionInfo as ScenarioVictoryConstructBuildingsInfo);
                        constructBuildingRowUI.Activate(victoryConditionGroupRowHolderTfm);

                        constructBuildingsRowUIs.Add(constructBuildingRowUI);
                        break;
                    case ScenarioVictoryID.Researched_Tech:
                        // Tech and trader conditions are passed straight to their panel's Init
                        // instead of being collected.
                        techResearchPanel.Init(victoryConditionInfo as ScenarioVictoryResearchedTechInfo);
                        break;
                    case ScenarioVictoryID.Trader_Reputation:
                        traderReputationPanel.Init(victoryConditionInfo as ScenarioVictoryTraderReputationInfo);
                        break;
                    case ScenarioVictoryID.Resource_Storage:
                        GameScenarioVictoryResourceStorageRowUI resourceStorageRowUI;
                        resourceStorageRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryResourceStorageRowUI>();
                        resourceStorageRowUI.Init(victoryConditionInfo as ScenarioVictoryResourceStorageInfo);
                        resourceStorageRowUI.Activate(victoryConditionGroupRowHolderTfm);

                        resourceStorageRowUIs.Add(resourceStorageRowUI);
                        break;
                    case ScenarioVictoryID.Hold_Entity_In_Territory:
                        // Added to holdEntityInTerritoryPanel, which is not among the panels
                        // finished by CompleteInit below.
                        holdEntityInTerritoryPanel.Add(victoryConditionInfo as ScenarioVictoryHoldEntityInTerritoryInfo);
                        break;
                    case ScenarioVictoryID.Recover_Crashed_Colony_Ship:
                        GameScenarioVictoryRecoverCrashedColonyShipRowUI recoverCrashedShipRowUI;
                        recoverCrashedShipRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryRecoverCrashedColonyShipRowUI>();
                        recoverCrashedShipRowUI.Init(victoryConditionInfo as ScenarioVictoryRecoverCrashedColonyShipInfo);
                        recoverCrashedShipRowUI.Activate(victoryConditionGroupRowHolderTfm);

                        recoverCrashedColonyShipRowUIs.Add(recoverCrashedShipRowUI);
                        break;
                    case ScenarioVictoryID.Fulfil_Supply_Task:
                        GameScenarioVictoryFulfilMarketContractsRowUI fulfilMarketContractRowUI;
                        fulfilMarketContractRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryFulfilMarketContractsRowUI>();
                        fulfilMarketContractRowUI.Init(victoryConditionInfo as ScenarioVictoryFulfilMarketContractsInfo);
                        fulfilMarketContractRowUI.Activate(victoryConditionGroupRowHolderTfm);

                        fulfilMarketContractRowUIs.Add(fulfilMarketContractRowUI);
                        break;
                    case ScenarioVictoryID.Most_Cash_Money:
                        GameScenarioVictoryMostCashMoneyRowUI mostCashMoneyRowUI;
                        mostCashMoneyRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryMostCashMoneyRowUI>();
                        mostCashMoneyRowUI.Init(victoryConditionInfo as ScenarioVictoryMostCashMoneyInfo);
                        mostCashMoneyRowUI.Activate(victoryConditionGroupRowHolderTfm);

                        mostCashMoneyRowUIs.Add(mostCashMoneyRowUI);
                        break;
                    case ScenarioVictoryID.Most_Victory_Points:
                        GameScenarioVictoryMostVictoryPointsRowUI mostVictoryPointsRowUI;
                        mostVictoryPointsRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryMostVictoryPointsRowUI>();
                        mostVictoryPointsRowUI.Init(victoryConditionInfo as ScenarioVictoryMostVictoryPointsInfo);
                        mostVictoryPointsRowUI.Activate(victoryConditionGroupRowHolderTfm);

                        mostVictoryPointsRowUIs.Add(mostVictoryPointsRowUI);
                        break;
                }
            }
        }

        constructBoatsPanel.CompleteInit();
        constructBuildingsPanel.CompleteInit();
        resourceStoragePanel.CompleteInit();
        // A tick limit of int.MaxValue or 0 both count as no limit and hide the section, as does
        // challenge mode. The panel is still initialised with the value either way.
        timeLimitGrp.SetActive(!Game.instance.isChallengeEnabled && Game.instance.gameTickLimit != int.MaxValue && Game.instance.gameTickLimit != 0);
        timeLimitPanel.Init(Game.instance.gameTickLimit);

        // Measurements are shown outside challenges when any exist.
        measurementsGrp.SetActive(!Game.instance.isChallengeEnabled && Game.instance.victoryData.victoryMeasurements.Count > 0);
        foreach (ScenarioVictoryMeasurementInfo victoryMeasurementInfo in Game.instance.victoryData.victoryMeasurements)
        {
            // Only Cash_Money_Balance measurements fill a panel; when several are listed, the last
            // one is applied.
            if (victoryMeasurementInfo.typeId == ScenarioVictoryMeasurementId.Cash_Money_Balance)
            {
                measurementCashMoneyPanel.Init(victoryMeasurementInfo as ScenarioVictoryMeasurementCashMoneyInfo);
            }
        }
    }

    /// <summary>
    /// Medal rows appear only for economic scenarios outside sandbox and challenge modes. Within
    /// that, each row is shown and initialised only when victoryMedalTimeBoundariesDict holds a
    /// time for its medal, so a scenario with only a gold time shows one row. When the group is
    /// hidden, the rows are left untouched.
    /// </summary>
    void DrawMedalTimeRows()
    {
        bool medalsGrpIsActive = ResourceSingleton<ScenarioManager>.Instance.IsEconomicScenario(Game.instance.scenarioData.scenarioId)
            && !Game.instance.isSandbox
            && !Game.instance.isChallengeEnabled;
        medalsGrp.SetActive(medalsGrpIsActive);

        if (medalsGrpIsActive)
        {
            Dictionary<VictoryMedalType, int> victoryMedalTimeBoundariesDict = Game.instance.victoryData.victoryMedalTimeBoundariesDict;
            if (victoryMedalTimeBoundariesDict.ContainsKey(VictoryMedalType.GOLD))
            {
                goldMedalTimeRowUI.gameObject.SetActive(true);
                goldMedalTimeRowUI.Init(VictoryMedalType.GOLD, victoryMedalTimeBoundariesDict[VictoryMedalType.GOLD]);
            }
            else
            {
                goldMedalTimeRowUI.gameObject.SetActive(false);
            }
            if (victoryMedalTimeBoundariesDict.ContainsKey(VictoryMedalType.SILVER))
            {
                silverMedalTimeRowUI.gameObject.SetActive(true);
                silverMedalTimeRowUI.Init(VictoryMedalType.SILVER, victoryMedalTimeBoundariesDict[VictoryMedalType.SILVER]);
            }
            else
            {
                silverMedalTimeRowUI.gameObject.SetActive(false);
            }
            if (victoryMedalTimeBoundariesDict.ContainsKey(VictoryMedalType.BRONZE))
            {
                bronzeMedalTimeRowUI.gameObject.SetActive(true);
                bronzeMedalTimeRowUI.Init(VictoryMedalType.BRONZE, victoryMedalTimeBoundariesDict[VictoryMedalType.BRONZE]);
            }
            else
            {
                bronzeMedalTimeRowUI.gameObject.SetActive(false);
            }
        }      
    }

    void ClearActiveMods()
    {
        // Resets pooled items by row type, so every row of this type is returned at once.
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<GameScenarioPanelPanelActiveModRowUI>();
    }

    /// <summary>
    /// Lists the active non-core mods. The group starts hidden and stays hidden when no mod is
    /// active or every active mod resolves to a core entry.
    /// </summary>
    void DrawActiveMods()
    {
        ClearActiveMods();
        bool hasAnyMods = Game.instance.activeModInstances.Count > 0;
        modsGrp.SetActive(false);
        if (!hasAnyMods)
        {
            return;
        }

        bool requiresCodexReset = false;
        int amount = 0;

        Debug.LogFormat("Game.instance.activeModInstances: {0}", Game.instance.activeModInstances.PrintList());

        foreach (ModInstance activeModInstance in Game.instance.activeModInstances)
        {
            // A row is taken from the pool for each active mod. Only rows that are drawn get Init
            // and Activate.
            GameScenarioPanelPanelActiveModRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioPanelPanelActiveModRowUI>();
            ModEntry modEntry = null;

            // Online games resolve the mod through the host mode and the multiplayer game id,
            // passing 0 as the published file id. Offline games look it up by the current map's
            // published file id.
            if (Game.instance.networkMode != Game.NetworkMode.Offline)
            {
                modEntry = ResourceSingleton<ModManager>.Instance.GetMod(activeModInstance.id, 0, ModManager.MultiplayerMode.Host, Game.instance.multiplayerGameSettings.gameId);

            }
            else
            {
                modEntry = ResourceSingleton<ModManager>.Instance.GetMod(activeModInstance.id, Game.instance.publishedFileId);
            }

            // Core mods get no row. A lookup that returns null still produces a row, initialised
            // with null.
            if (modEntry == null || modEntry.type != ModEntry.Type.Core)
            {
                // An entry whose type is the enum's default value marks the codex as needing a
                // reload.
                if (modEntry != null && modEntry.type == default(ModEntry.Type))
                {
                    requiresCodexReset = true;
                }
                row.Init(modEntry);
                row.Activate(modRowHolderTfm);
                ++amount;
            }
        }

        // amount counts the rows drawn; for example, two active mods that both resolve to core
        // entries give amount 0, and the group stays hidden.
        modsGrp.SetActive(hasAnyMods && amount > 0);
        // The reload-codex group shows only when a default-type entry was found in this pass.
        modReloadCodexGrp.SetActive(requiresCodexReset);
    }

    /// <summary>
    /// Rebuilds the codex and what depends on it. The asset and UI-settings managers are
    /// un-initialised, the latest codex is generated, and the managers are initialised again. Then
    /// tech research categories are recalculated and the construction panel reloaded. Regeneration
    /// sits between un-init and init so the managers start again from the new codex.
    /// </summary>
    void ReloadCodex()
    {
        ResourceSingleton<GlobalAssetManager>.Instance.UnInitGame();
        ResourceSingleton<UISettingsManager>.Instance.Reset();
        Game.instance.GenerateLatestCodex(true);
        ResourceSingleton<GlobalAssetManager>.Instance.InitGame();
        ResourceSingleton<UISettingsManager>.Instance.InitGame();
        GameUI.instance.techResearchOverview2PanelUI.CalculateCategories();
        GameUI.instance.constructionPanelUI.Reload();
    }

    public void ClickResetVictoryConditions()
    {
        // Reassigns the victory conditions from the latest scenario game, then redraws the goal
        // section; the time limit and measurements are redrawn as part of the same call.
        Game.instance.victoryData.ReassignVictoryConditionsFromLatestScenarioGame();
        RedrawScenarioGoals();
    }

    public void ClickEditSandboxSettings()
    {
        MiroRix.UI.WindowManager.instance.OpenWindowOverlay<EditSandboxWindow>();
    }

    public void ClickOpenInWorkshop()
    {
        // Opens the item's workshop page in the Steam overlay, with the current map's published
        // file id appended to the page address.
        SteamFriends.ActivateGameOverlayToWebPage("https://steamcommunity.com/sharedfiles/filedetails/?id=" + Game.instance.publishedFileId.ToString());
    }

    public void ClickReturnToMapEditor()
    {
        CoreManager.instance.ReturnFromTestScenario();
    }

    public void ClickOpenFrontierLeaderboard()
    {
        // The int score mode is cast straight to RankingsWindow.FrontierScoreMode, so the two
        // enums' values must line up.
        MiroRix.UI.WindowManager.instance.OpenWindowOverlay<RankingsWindow>(new RankingsWindowParams()
        {
            frontierId = Game.instance.activeFrontierId,
            frontierScoreMode = (RankingsWindow.FrontierScoreMode)Game.instance.frontierScoreMode
        });
    }

    public void ClickOpenCustomMapLeaderboard()
    {
        // The preset title is the workshop name label's text, which still reads "..." when the
        // details have not arrived.
        MiroRix.UI.WindowManager.instance.OpenWindowOverlay<RankingsWindow>(new RankingsWindowParams()
        {
            customMapId = Game.instance.publishedFileId,
            presetTitle = workshopNameLbl.text
        });
    }

    public void ClickOpenCampaignLeaderboard()
    {
        // The preset title always uses the core campaign format key, whatever the scenario type.
        MiroRix.UI.WindowManager.instance.OpenWindowOverlay<RankingsWindow>(new RankingsWindowParams()
        {
            scenarioId = Game.instance.scenarioData.scenarioId,
            presetTitle = LocalizationManager.GetTranslation("CampaignMissionTitleNumber").FormatString(ResourceSingleton<ScenarioManager>.Instance.GetScenarioIdNumber(Game.instance.scenarioData.scenarioId))
        });
    }

    public void ClickReloadCodex()
    {
        // Same rebuild as ReloadCodex, triggered from the reload-codex group.
        ReloadCodex();
    }

    public void ClickReloadCodexHelp()
    {
        // Shows translated help text explaining the codex reload.
        MiroRix.UI.WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams()
        {
            title = LocalizationManager.GetTranslation("ReloadCodexHelpTitle"),
            message = LocalizationManager.GetTranslation("ReloadCodexHelpBody")
        });
    }

    public void ClickShowDebugMainDetailTexture()
    {
        // Debug tool: deletes the main detail texture, fetches the debug texture and hands it to
        // GameUI, with visibility set by whether a texture was returned.
        ResourceSingleton<GlobalAssetManager>.Instance.DebugDeleteMainTexture();
        var detailTexture = ResourceSingleton<GlobalAssetManager>.Instance.GetDebugTexture();
        GameUI.instance.SetDebugMainDetailTexture(detailTexture);
        GameUI.instance.SetDebugMainDetailTextureVis(detailTexture != null);
        // The label lists debugCount modulo 5, then the texture's filter mode, size, streaming
        // flag, formats and requested mip level; a debugCount of 7 shows as 2. Without a texture
        // it shows "-".
        detailTextureButtonTxt.text = detailTexture != null
            ? "Debug: {0} - {1}, {2}x{3}, {4}, {5}, {6} {7}".FormatString((ResourceSingleton<GlobalAssetManager>.Instance.debugCount % 5).ToString(), detailTexture.filterMode, detailTexture.width, detailTexture.height, detailTexture.streamingMipmaps, detailTexture.format, detailTexture.graphicsFormat, detailTexture.requestedMipmapLevel)
            : "-";
    }

    public void ClickEditMods()
    {
        // Opens the mod browser in choose-active mode with the current active mod ids. closeFunc
        // regenerates the codex before redrawing the mod rows, so the rows are resolved against
        // the rebuilt codex.
        MiroRix.UI.WindowManager.instance.OpenWindow<ModBrowserWindow>(new ModBrowserWindow.ModBrowserWindowParams()
        {
            sourceType = ModBrowserWindow.SourceType.InGame,
            activeModIds = Game.instance.activeModIds,
            pageMode = ModBrowserWindow.PageMode.ChooseActive,
            closeFunc = () => {
                Game.instance.GenerateLatestCodex(true);
                DrawActiveMods();
            }
        });
    }
}

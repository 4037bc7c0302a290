/*
 * Hosts the colony statistics window and switches between four sub-panels: productivity, item
 * journey times, income and research history. Each tab toggle sets a mode through ChangeMode, and
 * RefreshMode hides all sub-panels before opening the one for that mode and setting the localized
 * sub-header. Close passes through to every sub-panel, and CustomRefresh refreshes only the one
 * for the current mode. The income tab is shown only when the game has the market enabled.
 */
using I2.Loc;
using System.Collections.Generic;
using ChartAndGraph;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ColonyStatsPanelUI : CorePanelUI
{
    public enum Mode
    {
        Productivity,
        ProductionItemJourneyTimes,
        CashMoneyIncome,
        ResearchHistory,
        _None = 255
    };

    //----------------------------------------------------
    [Header("Toggles")]
    public Toggle productivityTgl;
    public Toggle journeyTimesTgl;
    public Toggle cashMoneyTgl;
    public Toggle researchHistoryTgl;

    [Header("SubPanel")]
    public TextMeshProUGUI subHeaderLbl;

    [Header("Panels")]
    public ColonyStatsPanelProductivityUI productivityUI;
    public ColonyStatsPanelProductionItemJourneyTimeUI productionItemJourneyTimesUI;
    public ColonyStatsPanelCashMoneyIncomeUI cashMoneyIncomeUI;
    public ColonyStatsPanelResearchHistoryUI researchHistoryUI;

    [Header("Help")]
    public Transform helpHolderTfm;

    /// <summary>
    /// Stays _None until a tab is first chosen; Activate uses this to pick the productivity tab on
    /// first showing.
    /// </summary>
    private Mode mode = Mode._None;

    //----------------------------------------------------
    private ItemStatsMode graphStatsMode = ItemStatsMode.LAST_MONTH;
    private List<float> dataQueue1 = new List<float>();
    private List<float> dataQueue2 = new List<float>();

    void Awake()
    {
        // Each toggle forwards only its turn-on event to ChangeMode, so the off event from the tab
        // being left changes nothing.
        productivityTgl.onValueChanged.AddListener(ClickProductivityMode);
        journeyTimesTgl.onValueChanged.AddListener(ClickProductionItemJourneyTimeMode);
        cashMoneyTgl.onValueChanged.AddListener(ClickCashMoneyIncomeMode);
        researchHistoryTgl.onValueChanged.AddListener(ClickResearchHistoryMode);
    }
        
    //----------------------------------------------------
    public override void InitGame()
    {
        productivityUI.InitGame();
        productionItemJourneyTimesUI.InitGame();
        researchHistoryUI.InitGame();
        // The income tab's toggle is hidden when the market is off.
        cashMoneyTgl.gameObject.SetActive(Game.instance.isMarketEnabled);
        // A game without the market does not open on the income tab left from the last game.
        if (!Game.instance.isMarketEnabled && mode == Mode.CashMoneyIncome)
        {
            SetMode(Mode.Productivity);
        }
        
        base.InitGame();
    }

    //---------------------------------------------
    public override void Activate(float customRefreshDelay = -1f)
    {
        // Set view mode
        if (mode == Mode._None)
        {
            // Turning the toggle on fires its handler, which sets the mode. RefreshMode then
            // reopens the current sub-panel on every activation, so it is redrawn even when the
            // mode was already set.
            productivityTgl.isOn = true;
        }
        RefreshMode();

        // The refresh delay passed to the base is fixed at 1, whatever the argument.
        base.Activate(1f);
    }

    protected override void OpenHelp()
    {
        // ResearchHistory and _None have no case here, so no help panel opens in those modes.
        switch (mode)
        {
            case Mode.Productivity:
                GameUI.instance.OpenTopLeftHelpPanel(helpHolderTfm, Lexicon.HelpType.ColonyStatsPanel_GlobalProductivity);
                break;
            case Mode.ProductionItemJourneyTimes:
                GameUI.instance.OpenTopLeftHelpPanel(helpHolderTfm, Lexicon.HelpType.ColonyStatsPanel_ResourceJourneyTimes);
                break;
            case Mode.CashMoneyIncome:
                GameUI.instance.OpenTopLeftHelpPanel(helpHolderTfm, Lexicon.HelpType.ColonyStatsPanel_ColonyIncome);
                break;
        }
    }

    protected override void CloseHelp()
    {
        // Clean up any help
        GameUI.instance.CloseTopLeftHelpPanel();
    }

    public override void UnInitGame()
    {
        productivityUI.UnInitGame();
        productionItemJourneyTimesUI.UnInitGame();

        base.UnInitGame();
    }

    public void SetMode(Mode mode)
    {
        // Setting a toggle raises its handler only if the value changes, so ChangeMode is also
        // called directly to apply a mode whose toggle is already on; _None sets no toggle and
        // leaves every sub-panel hidden.
        if(mode == Mode.Productivity)
        {
            this.productivityTgl.isOn = true;
        }
        if (mode == Mode.ProductionItemJourneyTimes)
        {
            journeyTimesTgl.isOn = true;
        }
        if (mode == Mode.CashMoneyIncome)
        {
            cashMoneyTgl.isOn = true;
        }
        if (mode == Mode.ResearchHistory)
        {
            researchHistoryTgl.isOn = true;
        }

        ChangeMode(mode);
    }

    //----------------------------------------------------
    public void ChangeMode(Mode mode)
    {
        // Stores the mode and redraws without touching the toggles, which is what the toggle
        // handlers need since their toggle has just changed.
        this.mode = mode;

        // Set up vars
        RefreshMode();
    }

    //----------------------------------------------------
    void RefreshMode()
    {
        // turn off all
        productivityUI.gameObject.SetActive(false);
        productionItemJourneyTimesUI.gameObject.SetActive(false);
        cashMoneyIncomeUI.gameObject.SetActive(false);
        researchHistoryUI.gameObject.SetActive(false);

        // Only the sub-panel for the current mode is opened; _None leaves them all hidden and the
        // sub-header unchanged.
        switch (mode)
        {
            case Mode.Productivity:
                productivityUI.Open();
                subHeaderLbl.text = LocalizationManager.GetTranslation("ColonyStatisticsProductivityHeader");
                break;
            case Mode.ProductionItemJourneyTimes:
                productionItemJourneyTimesUI.Open();
                subHeaderLbl.text = LocalizationManager.GetTranslation("ColonyStatisticsLateResourcesHeader");
                break;
            case Mode.CashMoneyIncome:
                cashMoneyIncomeUI.Open();
                subHeaderLbl.text = LocalizationManager.GetTranslation("ColonyStatisticsMoneyIncomeHeader");
                break;
            case Mode.ResearchHistory:
                researchHistoryUI.Open();
                subHeaderLbl.text = LocalizationManager.GetTranslation("ColonyStatisticsResearchHistoryHeader");
                break;
        }
    }

    //---------------------------------------------
    protected override void CustomRefresh()
    {
        // Only the visible sub-panel is refreshed, the same one RefreshMode opened.
        switch (mode)
        {
            case Mode.Productivity:
                productivityUI.Refresh();
                break;
            case Mode.ProductionItemJourneyTimes:
                productionItemJourneyTimesUI.Refresh();
                break;
            case Mode.CashMoneyIncome:
                cashMoneyIncomeUI.Refresh();
                break;
            case Mode.ResearchHistory:
                researchHistoryUI.Refresh();
                break;
        }
    }

    //---------------------------------------------
    public override void Close()
    {
        // Every sub-panel is closed whatever the mode, so the journey-time panel's route overlay
        // is cleared even when another tab is showing.
        productivityUI.Close();
        productionItemJourneyTimesUI.Close();
        cashMoneyIncomeUI.Close();
        researchHistoryUI.Close();

        base.Close();
    }

    //---------------------------------------------
    public void ClickProductivityMode(bool isOn)
    {
        if (isOn)
        {
            ChangeMode(Mode.Productivity);
        }
    }

    //---------------------------------------------
    public void ClickProductionItemJourneyTimeMode(bool isOn)
    {
        if (isOn)
        {
            ChangeMode(Mode.ProductionItemJourneyTimes);
        }
    }

    //---------------------------------------------
    public void ClickCashMoneyIncomeMode(bool isOn)
    {
        if (isOn)
        {
            ChangeMode(Mode.CashMoneyIncome);
        }
    }

    //---------------------------------------------
    public void ClickResearchHistoryMode(bool isOn)
    {
        if (isOn)
        {
            ChangeMode(Mode.ResearchHistory);
        }
    }
}

/*
 * Lists research entries from the player's stats as pooled rows, each showing the technology's
 * icon, its name and how long it took. The panel rebuilds the whole list on open and, while open,
 * on each researched-tech event, returning every pooled row first and fetching a fresh one per
 * listed entry. Each row stores its entry and feeds tick values to two tooltip triggers: the
 * completion tick and the duration from start to completion.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class ColonyStatsPanelResearchHistoryRowUI : AssetPoolItem
{
    public GameObject selectedGrp;
    public UnityEngine.UI.Image iconImg;
    public TMPro.TextMeshProUGUI titleLbl;
    public TMPro.TextMeshProUGUI tookLbl;
    public TMPro.TextMeshProUGUI timeLbl;
    public UITooltip2UITriggerShowTicks completionTickTrigger;
    public UITooltip2UITriggerShowTicks tookTicksTrigger;

    // Getter Setters
    public PlayerResearchStatsEntry playerResearchStatsEntry { get; private set; }

    // Delegates
    public event System.Action<ColonyStatsPanelResearchHistoryRowUI> onClick;

    //--------------------------------------------
    public void Init(PlayerResearchStatsEntry playerResearchStatsEntry)
    {
        this.playerResearchStatsEntry = playerResearchStatsEntry;
        completionTickTrigger.ticks = playerResearchStatsEntry.completeResearchTick;
        // The duration in ticks is completion minus start; start 1000 and completion 4000 give
        // 3000, which feeds both this tooltip and the took label.
        tookTicksTrigger.ticks = playerResearchStatsEntry.completeResearchTick - playerResearchStatsEntry.startResearchTick;
        Refresh();
    }

    //-------------------------------------------
    public override void Deactivate()
    {
        // Clears the entry, the highlight and the click subscribers before the row goes back to
        // the pool, so a reused row carries no state from its last use.
        this.playerResearchStatsEntry = null;
        this.selectedGrp.SetActive(false);
        onClick = null;
        base.Deactivate();
    }

    //--------------------------------------------
    void Refresh()
    {
        iconImg.sprite = IconManager.instance.GetSpriteIcon(playerResearchStatsEntry.techId);
        titleLbl.text = playerResearchStatsEntry.techId.ToName();

        // The time label is blanked; only the took label shows a time.
        timeLbl.text = "";
        tookLbl.text = LocalizationManager.GetTranslation("TookTime").FormatString((playerResearchStatsEntry.completeResearchTick - playerResearchStatsEntry.startResearchTick).FormatGameTimeShort());
    }

    //--------------------------------------------
    public void Click()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }
}

public class ColonyStatsPanelResearchHistoryUI : CorePanelUI
{
    public GameObject emptyGrp;

    public Transform rowHolderTfm;
    bool isOpen;

    List<ColonyStatsPanelResearchHistoryRowUI> rowUIs = new List<ColonyStatsPanelResearchHistoryRowUI>();

    //----------------------------------------------------
    public override void InitGame()
    {
        GameEventAggregator.Listen(this, "meResearchedTech", OnResearchedTech);
        base.InitGame();
    }

    //----------------------------------------------------
    public void Open()
    {
        DrawRows();

        Refresh();

        gameObject.SetActive(true);
        isOpen = true;
    }

    //---------------------------------------------
    public override void Close()
    {
        base.Close();
        isOpen = false;
    }

    //---------------------------------------------
    void OnResearchedTech()
    {
        if (!isOpen)
        {
            return;
        }

        DrawRows();
    }

    //---------------------------------------------
    void ClearRows()
    {
        // Returns every pooled row of this type at once and forgets them here, so DrawRows starts
        // from an empty list.
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<ColonyStatsPanelResearchHistoryRowUI>();
        rowUIs.Clear();
    }

    //---------------------------------------------
    void DrawRows()
    {
        ClearRows();

        foreach (PlayerResearchStatsEntry playerResearchStatsEntry in Player.me.researchStatEntries)
        {
            // Lists entries that have a completion tick, or whose start tick is zero or below; an
            // entry started at a positive tick and not yet completed is left out.
            if (playerResearchStatsEntry.completeResearchTick != 0 || playerResearchStatsEntry.startResearchTick <= 0)
            {
                ColonyStatsPanelResearchHistoryRowUI rowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<ColonyStatsPanelResearchHistoryRowUI>();
                rowUI.Init(playerResearchStatsEntry);
                rowUI.Activate(rowHolderTfm);
                rowUIs.Add(rowUI);
            }
        }

        // The empty message shows only when no entry passed the check.
        emptyGrp.SetActive(rowUIs.Count == 0);
    }

    //---------------------------------------------
    public void Refresh()
    {
    }
}

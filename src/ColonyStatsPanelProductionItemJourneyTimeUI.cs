/*
 * Lists up to thirty recent building item arrival records, filtered by how late each item was, and
 * draws the selected record's route on the floor with the camera centred on its destination. A
 * fixed pool of row UIs is built on the first draw and reused. DrawRows fills the rows in record
 * order and hides the rest, and it runs on open, on each journey-time event while open, and on
 * each filter change. Clicking a row toggles its selection, which survives redraws by record
 * reference and is cleared when the record drops out of the list. The journeyTimeFactor thresholds
 * 0.75 and 1 decide both filtering and route colour.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ChartAndGraph;

public class ColonyStatsPanelProductionItemJourneyTimeUI : CorePanelUI
{
    [Header("Graph")]
    public GraphChartBase graph;
    public TextMeshProUGUI vertAxisTopLbl;
    public TextMeshProUGUI vertAxisMiddleLbl;
    public TextMeshProUGUI vertAxisBottomLbl;
    public TextMeshProUGUI horAxisLeftLbl;
    [Header("Item Records")]
    public GameObject emptyGrp;
    public GameObject noFiltersGrp;
    public Transform rowHolder;

    private ItemStatsMode graphStatsMode = ItemStatsMode.LAST_WEEK;
    private List<float> dataQueue1 = new List<float>();
    private List<float> dataQueue2 = new List<float>();
    /// <summary>
    /// Size of the row pool and so the most records listed at once; DrawRowCache builds this many
    /// rows and DrawRows indexes up to it.
    /// </summary>
    int maxCount = 30;
    private List<ColonyStatsPanelProductionItemJourneyTimeRowUI> itemArrivalRecordRows = new List<ColonyStatsPanelProductionItemJourneyTimeRowUI>();
    /// <summary>
    /// Id of the route overlay drawn for the selected record, or -1 before any overlay has been
    /// drawn; the overlay is only cleared by id when the id is above -1.
    /// </summary>
    int routeOverlayId = -1;

    /// <summary>
    /// Flags for the three lateness bands; warnings and alerts start on and on-time starts off, so
    /// a fresh panel lists only records with journeyTimeFactor above 0.75.
    /// </summary>
    private bool isOnTimeFilterOn;
    private bool isWarningsFilterOn = true;
    private bool isAlertsFilterOn = true;

    /// <summary>
    /// The selected record is matched by reference in DrawRows so the highlight survives redraws;
    /// its row UI is kept alongside so it can be unhighlighted without a search.
    /// </summary>
    private BuildingItemArrivalRecord selectedItemArrivalRecord;
    private ColonyStatsPanelProductionItemJourneyTimeRowUI selectedItemArrivalRecordRowUI;
    bool isOpen;


    public override void InitGame()
    {
        // Redraw requests arrive through this event; OnItemsUpdated drops them while the panel is
        // closed.
        GameEventAggregator.Listen(this, "meColonyStatsGlobalProductionItemJourneyTimeChanged", OnItemsUpdated);
        base.InitGame();
    }

    public void Open()
    {
        // Rows are drawn before the panel is activated and isOpen is set, so event-driven redraws
        // only start once the list is current.
        DrawRows();

        Refresh();

        gameObject.SetActive(true);
        isOpen = true;
    }

    public override void Close()
    {
        base.Close();
        isOpen = false;
        // With the record dropped, the next DrawRows finds no selected match and runs
        // ClearSelected, which also releases the stale row highlight.
        selectedItemArrivalRecord = null;
        GameRender.instance.floorRender.routeOverlayRenderManager.ClearById(routeOverlayId);
    }

    //----------------------------------------------------
    void ChangeGraphStatsMode(ItemStatsMode newItemStatsMode)
    {
        graphStatsMode = newItemStatsMode;

        Refresh();
    }


    //----------------------------------------------------
    void OnItemsUpdated()
    {
        // Events while closed are skipped because Open redraws the rows anyway.
        if (!isOpen)
        {
            return;
        }

        DrawRows();
    }

    //----------------------------------------------------
    void DrawRowCache()
    {
        // Builds the whole pool up front, hidden under rowHolder; each row is subscribed to
        // ItemRow_onClick here once, since DrawRows only calls this while the list is empty.
        int i = maxCount;
        while (i-- > 0)
        {
            ColonyStatsPanelProductionItemJourneyTimeRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<ColonyStatsPanelProductionItemJourneyTimeRowUI>();
            row.onClick += ItemRow_onClick;
            row.Activate(rowHolder);
            row.gameObject.SetActive(false);
            itemArrivalRecordRows.Add(row);
        }
    }

    //---------------------------------------------
    void ClearRows()
    {
    }

    //---------------------------------------------
    void DrawRows()
    {
        ClearRows();

        // The pool is built on the first draw and then reused, so later draws fetch no rows from
        // the asset pool.
        if (itemArrivalRecordRows.Count == 0)
        {
            DrawRowCache();
        }

        int itemIndex = 0;
        int count = 0;
        bool isSelectedAvailable = false;
        // With every filter off no record can pass, so the empty message is swapped for the
        // no-filters message; the reset first lets that message go away once a filter is back on.
        noFiltersGrp.SetActive(false);
        if (!isWarningsFilterOn && !isAlertsFilterOn && !isOnTimeFilterOn)
        {
            emptyGrp.SetActive(false);
            noFiltersGrp.SetActive(true);
        }
        foreach (BuildingItemArrivalRecord itemArrivalRecord in Player.me.recentBuildingItemArrivalRecords)
        {
            // Filtering
            bool isShowing = false;
            // Warnings and alerts pick bands of journeyTimeFactor: warnings only shows above 0.75
            // up to 1, alerts only shows above 1, and both together show above 0.75. A factor of
            // 0.9 is hidden with only alerts on and shown once warnings are on.
            if (isWarningsFilterOn && !isAlertsFilterOn)
            {
                isShowing = itemArrivalRecord.journeyTimeFactor > 0.75f
                    && itemArrivalRecord.journeyTimeFactor <= 1f;
            }
            else if (!isWarningsFilterOn && isAlertsFilterOn)
            {
                isShowing = itemArrivalRecord.journeyTimeFactor > 1f;
            }
            else if (isWarningsFilterOn && isAlertsFilterOn)
            {
                isShowing = itemArrivalRecord.journeyTimeFactor > 0.75f;
            }
            // The on-time band, 0.75 or less, is added on top of whatever the other filters
            // picked, so with all three on, every record passes.
            if (isOnTimeFilterOn && !isShowing)
            {
                isShowing = itemArrivalRecord.journeyTimeFactor <= 0.75f;
            }

            if (isShowing)
            {
                // itemIndex stays below maxCount here because the loop breaks as soon as it
                // reaches it; passing records beyond the thirtieth are not listed.
                ColonyStatsPanelProductionItemJourneyTimeRowUI row = itemArrivalRecordRows[itemIndex];
                row.Init(itemArrivalRecord);
                // Pooled rows keep their last highlight, so each one is reset before the selected
                // one is marked again.
                row.ChangedSelected(false);
                row.gameObject.SetActive(true);

                // Is selected?
                if (selectedItemArrivalRecord == itemArrivalRecord)
                {
                    selectedItemArrivalRecordRowUI = row;
                    row.ChangedSelected(true);
                    isSelectedAvailable = true;
                }

                itemIndex += 1;
                count += 1;
                if (itemIndex >= maxCount)
                {
                    break;
                }
            }
        }

        // Hides pooled rows left over from a longer previous list; for example, 12 shown records
        // leave rows 12 to 29 hidden.
        while (itemIndex < maxCount)
        {
            itemArrivalRecordRows[itemIndex].gameObject.SetActive(false);
            itemIndex += 1;
        }

        // When all filters are off the "no filters" group stays the only message.
        emptyGrp.SetActive(count == 0 && !noFiltersGrp.activeSelf);

        // The selected record was filtered out or has left the recent list, so its overlay and
        // selection are dropped.
        if (!isSelectedAvailable)
        {
            ClearSelected();
        }
    }

    //---------------------------------------------
    void ClearSelected()
    {
        // Each step is guarded, so this works with nothing selected, with no overlay drawn, or
        // with neither.
        if (routeOverlayId > -1)
        {
            GameRender.instance.floorRender.routeOverlayRenderManager.ClearById(routeOverlayId);
        }

        if (selectedItemArrivalRecordRowUI != null)
        {
            selectedItemArrivalRecordRowUI.ChangedSelected(false);
            selectedItemArrivalRecordRowUI = null;
        }
        selectedItemArrivalRecord = null;
    }
    
    //---------------------------------------------
    void ItemRow_onClick(ColonyStatsPanelProductionItemJourneyTimeRowUI rowUI)
    {
        // If clicking the selected route record, clear it
        if (rowUI.itemArrivalRecord == selectedItemArrivalRecord)
        {
            ClearSelected();
            rowUI.ChangedSelected(false);
            return;
        }

        // Clear any previous selected
        ClearSelected();

        // Move the camera to the destination
        if (rowUI.itemArrivalRecord.journeyLayerRefs.Count > 0)
        {
            // The last layer ref is the end of the journey, so the camera centres on where the
            // item arrived; the Count check skips records with no route.
            FloorIntVector2 coord = rowUI.itemArrivalRecord.journeyLayerRefs[rowUI.itemArrivalRecord.journeyLayerRefs.Count - 1].coord;
            CameraManager.instance.CentreOnFloorPosition(coord);
        }

        // The selection is stored before drawing so that a later DrawRows can find and
        // re-highlight this record.
        selectedItemArrivalRecordRowUI = rowUI;
        selectedItemArrivalRecord = rowUI.itemArrivalRecord;
        rowUI.ChangedSelected(true);

        // Draw the route
        DrawRouteOverlay(rowUI.itemArrivalRecord);
    }

    //---------------------------------------------
    void DrawRouteOverlay(BuildingItemArrivalRecord itemArrivalRecord)
    {
        // Clear
        if (routeOverlayId > -1)
        {
            // Only one route overlay is kept at a time; the previous one is cleared by its id
            // before a new id is taken.
            GameRender.instance.floorRender.routeOverlayRenderManager.ClearById(routeOverlayId);
        }

        // Convert the layer refs to directions
        List<FloorTileLayerDirectionsItem> floorTileLayerDirectionsItems = ReusableData.GetFloorTileLayerDirectionsItemList();
        // Turns the journey's layer refs into per-tile direction items, in a list borrowed from
        // ReusableData and handed back after the draw call.
        FloorTileLayer.ConvertListToDirections(itemArrivalRecord.journeyLayerRefs, floorTileLayerDirectionsItems);

        // Work out the color
        RouteOverlayRender.Type colorType = RouteOverlayRender.Type.ITEM_ROUTE_ALL_GOOD;
        // Colour uses the same bands as the filters: 1.2 gives alert, 0.8 gives warning and 0.5
        // gives the good colour.
        if (itemArrivalRecord.journeyTimeFactor > 1f)
        {
            colorType = RouteOverlayRender.Type.ITEM_ROUTE_ALL_ALERT;
        }
        else if (itemArrivalRecord.journeyTimeFactor > 0.75f)
        {
            colorType = RouteOverlayRender.Type.ITEM_ROUTE_ALL_WARNING;
        }
        
        // Draw the route
        routeOverlayId = GameRender.instance.floorRender.routeOverlayRenderManager.DrawOverlay(colorType, floorTileLayerDirectionsItems, 1f);

        ReusableData.Release(floorTileLayerDirectionsItems);
    }



    //---------------------------------------------
    public void Refresh()
    {
    }

    //----------------------------------------------------
    void RefreshGraph()
    {
        // Builds bars from the last 7 or 30 entries of the player's global productivity history;
        // StartBatch and EndBatch group the point updates, and automatic vertical scaling is off
        // so the view size set below applies.
        graph.DataSource.StartBatch();
        graph.DataSource.AutomaticVerticallView = false;
        graph.DataSource.VerticalViewOrigin = 0.0;
        graph.DataSource.ClearCategory("Data1");
        graph.DataSource.ClearCategory("Data2");
        graph.DataSource.ClearCategory("Data3");
        graph.DataSource.ClearCategory("Data4");

        float maxProductivity = 0f;
        if (graphStatsMode == ItemStatsMode.LAST_WEEK)
        {
            // Walks the history from its newest entry backwards, stopping after 7 entries or at
            // the start of the list, so the newest value takes the first slot.
            for (int i = Player.me.globalProductivityHistory.Count; i-- > Mathf.Max(0, Player.me.globalProductivityHistory.Count - 7);)
            {
                dataQueue1.Add(Player.me.globalProductivityHistory[i]);
            }
        }
        else if (graphStatsMode == ItemStatsMode.LAST_MONTH)
        {
            for (int i = Player.me.globalProductivityHistory.Count; i-- > Mathf.Max(0, Player.me.globalProductivityHistory.Count - 30);)
            {
                dataQueue1.Add(Player.me.globalProductivityHistory[i]);
            }
        }

        int j = 0;
        int missingBars = 0;
        if (graphStatsMode == ItemStatsMode.LAST_WEEK)
        {
            // Short histories are padded on the left with zero bars; for example, a week with 4
            // values draws zeros at x 0 to 2 and the values from x 3.
            missingBars = 7 - dataQueue1.Count;
        }
        else if (graphStatsMode == ItemStatsMode.LAST_MONTH)
        {
            missingBars = 30 - dataQueue1.Count;
        }
        for (j = 0; j < missingBars; j++)
        {
            graph.DataSource.AddPointToCategory("Data1", j, 0);
        }
        j = missingBars;
        foreach (float f in dataQueue1)
        {
            if (f > maxProductivity)
            {
                maxProductivity = f;
            }
            graph.DataSource.AddPointToCategory("Data1", j, f);
            j += 1;
        }

        // Rounds the axis top up to the next multiple of 5 and adds a full 5 when already on one:
        // 12 becomes 15, 10 becomes 15 and 0 becomes 5. The middle label is half of that, rounded,
        // so 15 gives 8.
        maxProductivity += 5f - (maxProductivity % 5f);
        graph.DataSource.VerticalViewSize = maxProductivity;

        vertAxisTopLbl.text = maxProductivity.ToString();
        vertAxisMiddleLbl.text = Mathf.RoundToInt(maxProductivity / 2f).ToString();

        graph.DataSource.EndBatch();
    }

    //----------------------------------------------------
    void ChangeOnTimeFilter(bool isOn)
    {
        // Each filter change redraws the list at once, which also drops the selection if its
        // record no longer passes.
        isOnTimeFilterOn = isOn;
        DrawRows();
    }

    //----------------------------------------------------
    void ChangeWarningFilter(bool isOn)
    {
        isWarningsFilterOn = isOn;
        DrawRows();
    }

    //----------------------------------------------------
    void ChangeAlertsFilter(bool isOn)
    {
        isAlertsFilterOn = isOn;
        DrawRows();
    }

    //---------------------------------------------
    public void ClickOnTimeFilter(bool isOn)
    {
        // Public entry points for the filter toggles; they pass the new state on unchanged.
        ChangeOnTimeFilter(isOn);
    }

    //---------------------------------------------
    public void ClickWarningsFilter(bool isOn)
    {
        ChangeWarningFilter(isOn);
    }

    //---------------------------------------------
    public void ClickAlertsFilter(bool isOn)
    {
        ChangeAlertsFilter(isOn);
    }
}

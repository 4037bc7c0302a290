/// <summary>
/// Shows the building productivity history (rates, variations, dips) and trends.
/// 显示建筑物生产率历史(速率，变化，倾角)和趋势。
/// </summary>
using ChartAndGraph;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Building;

/// <summary>
/// Panel bound to one Building that draws its per-item production-rate histories for a chosen
/// period and shows a productivity fill. Init stores the building, syncs the toggles and forces a
/// mode change. Each mode change relabels the axis and calls Refresh, which rebuilds the graph and
/// then the productivity fill.
/// </summary>
public class EntityBuildingProductionStatsUI : EntitySubInfoUI {
    [Header("View Mode")]
    public Toggle lastDayTgl;
    public Toggle lastWeekTgl;
    public Toggle lastMonthTgl;

    [Header("GraphAnimation")]
    public GraphChartBase graph;
    public TextMeshProUGUI vertAxisTopLbl;
    public TextMeshProUGUI vertAxisMiddleLbl;
    public TextMeshProUGUI vertAxisBottomLbl;
    public TextMeshProUGUI horAxisLeftLbl;

    [Header("Productivity")]
    public Image productivityFillImg1;
    public Image productivityFillImg2;
    public TextMeshProUGUI productivityLbl;
    public TextMeshProUGUI averageProductionRateLbl; // Not used

    private List<EntityBuildingLifetimeStatsArrivalRecordRowUI> arrivalRecordRows = new List<EntityBuildingLifetimeStatsArrivalRecordRowUI>();
    private Building building;
    /// <summary>
    /// Close does not reset this field, so a later Init reopens in whichever period was last
    /// chosen.
    /// </summary>
    private ItemStatsMode statsMode = ItemStatsMode.LAST_DAY;

    public void Init(Building building) {
        // Get references
        // 获取引用
        this.building = building;

        // Set toggles
        // 设置切换
        lastDayTgl.isOn = statsMode == ItemStatsMode.LAST_DAY;
        // If a toggle's handler runs when isOn is set here, ChangeStatsMode gets the current mode
        // and returns early, so these lines do not trigger a redraw by themselves.
        lastWeekTgl.isOn = statsMode == ItemStatsMode.LAST_WEEK;
        lastMonthTgl.isOn = statsMode == ItemStatsMode.LAST_MONTH;

        // The force flag is needed because the mode passed equals the stored one; without it the
        // early return would skip the axis label and Refresh for the newly bound building.
        ChangeStatsMode(statsMode, true);

        // The panel is opened only after the graph and labels hold the new building's data.
        Open();
    }

    /// <summary>
    ///  Change the stats mode
    ///  更改状态模式
    /// </summary>
    /// <param name="statsMode"></param>
    /// <param name="isForce"></param>
    private void ChangeStatsMode(ItemStatsMode statsMode, bool isForce = false) {
        // Picking the period that is already shown skips the whole relabel and redraw.
        if (this.statsMode == statsMode && !isForce) {
            return;
        }
        this.statsMode = statsMode;
        // Only the leftmost horizontal label depends on the period; other axis labels are set in
        // RefreshGraph.
        switch (statsMode) {
            case ItemStatsMode.LAST_DAY:
                horAxisLeftLbl.text = LocalizationManager.GetTranslation("GraphStartTime_Day");
                break;
            case ItemStatsMode.LAST_WEEK:
                horAxisLeftLbl.text = LocalizationManager.GetTranslation("GraphStartTime_Week");
                break;
            case ItemStatsMode.LAST_MONTH:
                horAxisLeftLbl.text = LocalizationManager.GetTranslation("GraphStartTime_Month");
                break;
        }
        Refresh();
    }

    /// <summary>
    /// Refreshes the productivity rate graph
    /// 刷新生产率图表
    /// </summary>
    private void RefreshGraph() {
        // Reset values
        // 重置值
        graph.DataSource.StartBatch();
        // Clear all graphs
        //清空所有图
        for (int i = 1; i <= 2; i++) {
            // Only the series slots Data1 and Data2 are emptied before they are refilled.
            graph.DataSource.ClearCategory("Data" + i.ToString());
        }
        // Each item history, in dictionary enumeration order, fills the category "Data" followed
        // by counter, starting at Data1.
        int counter = 1;
        // This maximum is shared by all items and starts at 1, so the vertical scale never drops
        // below 1. Each category's MaxY is the running maximum up to that item: if the first item
        // peaks at 2 and the second at 3, Data1 gets 2 and Data2 gets 3.
        float maxRecordedProductivityRate = 1;
        if (statsMode == ItemStatsMode.LAST_DAY) {
            foreach (KeyValuePair<ItemID, Queue<float>> kV in building.productionData.optimalItemProductionRateDayHistories) {
                int stepIndex = 0;
                // Fill in empty periods
                // 填写空时间段
                int needToFill = Game.instance.codex.playerInfo.buildingProductionRecordsPerDay - kV.Value.Count;
                for (stepIndex = 0; stepIndex < needToFill; stepIndex++) {
                    graph.DataSource.AddPointToCategory("Data" + counter.ToString(), stepIndex, 0);
                }
                // stepIndex carries on from the padding loop, so the real values follow the zeros
                // without a gap.
                foreach (float productivityRate in kV.Value) {
                    graph.DataSource.AddPointToCategory("Data" + counter.ToString(), stepIndex, productivityRate);
                    if (productivityRate > maxRecordedProductivityRate) {
                        maxRecordedProductivityRate = productivityRate;
                    }
                    stepIndex++;
                }
                graph.DataSource.GetCategory("Data" + counter.ToString()).MaxY = maxRecordedProductivityRate;
                // The vertical range of every series starts at zero.
                graph.DataSource.GetCategory("Data" + counter.ToString()).MinY = 0;
                counter++;
            }
            if (Mathf.Approximately(maxRecordedProductivityRate, 0)) {
                for (int graphSlot = 1; graphSlot < counter; graphSlot++) {
                    BaseScrollableCategoryData graphCategory = graph.DataSource.GetCategory("Data" + graphSlot.ToString());
                    if (graphCategory != null) {
                        graphCategory.MaxY = maxRecordedProductivityRate = building.productionData.lastPositiveProductivityRate;
                    }
                }
            }
        } else if (statsMode == ItemStatsMode.LAST_WEEK) {
            foreach (KeyValuePair<ItemID, Queue<float>> kV in building.productionData.optimalItemProductionRateWeekHistories) {

                // Fill in empty periods
                // 填写空时间段
                int stepIndex = 0;
                // The week view pads to a fixed 7 slots and the month view pads to 28, in the same
                // way as the day view.
                int needToFill = 7 - kV.Value.Count;
                for (stepIndex = 0; stepIndex < needToFill; stepIndex++) {
                    graph.DataSource.AddPointToCategory("Data" + counter.ToString(), stepIndex, 0);
                }
                foreach (float productivityRate in kV.Value) {
                    graph.DataSource.AddPointToCategory("Data" + counter.ToString(), stepIndex, productivityRate);
                    if (productivityRate > maxRecordedProductivityRate) {
                        maxRecordedProductivityRate = productivityRate;
                    }
                    stepIndex++;
                }
                graph.DataSource.GetCategory("Data" + counter.ToString()).MaxY = maxRecordedProductivityRate;
                graph.DataSource.GetCategory("Data" + counter.ToString()).MinY = 0;
                counter++;
            }
        } else if (statsMode == ItemStatsMode.LAST_MONTH) {
            foreach (KeyValuePair<ItemID, Queue<float>> kV in building.productionData.optimalItemProductionRateMonthHistories) {

                // Fill in empty periods
                // 填写空时间段
                int stepIndex = 0;
                int needToFill = 28 - kV.Value.Count;
                for (stepIndex = 0; stepIndex < needToFill; stepIndex++) {
                    graph.DataSource.AddPointToCategory("Data" + counter.ToString(), stepIndex, 0);
                }
                foreach (float productivityRate in kV.Value) {
                    graph.DataSource.AddPointToCategory("Data" + counter.ToString(), stepIndex, productivityRate);
                    if (productivityRate > maxRecordedProductivityRate) {
                        maxRecordedProductivityRate = productivityRate;
                    }
                    stepIndex++;
                }
                graph.DataSource.GetCategory("Data" + counter.ToString()).MaxY = maxRecordedProductivityRate;
                graph.DataSource.GetCategory("Data" + counter.ToString()).MinY = 0;
                counter++;
            }
        }
        // Update vertical axis labels
        vertAxisTopLbl.text = maxRecordedProductivityRate.ToString("0.0");
        vertAxisMiddleLbl.text = (maxRecordedProductivityRate / 2).ToString("0.0");
        // The batch opened above is closed here, so the cleared and refilled categories are
        // applied together.
        graph.DataSource.EndBatch();
    }

    public override void Close() {
        // The building reference is dropped, so Init must bind a building again before Refresh is
        // used.
        base.Close();
        building = null;
    }

    public override void Refresh() {
        RefreshGraph();

        // Update productivity
        // 更新生产力
        float productivity = building.productionData.GetProductivityFactor(statsMode);
        // Both fill images share the factor, which is used as a fill fraction. The label shows it
        // as a rounded percent, so 0.834 becomes 83.
        productivityFillImg1.fillAmount = productivityFillImg2.fillAmount = productivity;
        productivityLbl.text = Mathf.RoundToInt(productivity * 100).ToString();
    }

    public void ClickViewModeLastMonth(bool isOn) {
        // A toggle switching off is ignored, and only the one switching on changes the mode.
        if (isOn) {
            ChangeStatsMode(ItemStatsMode.LAST_MONTH);
        }
    }

    public void ClickViewModeLastWeek(bool isOn) {
        if (isOn) {
            ChangeStatsMode(ItemStatsMode.LAST_WEEK);
        }
    }

    public void ClickViewModeLastDay(bool isOn) {
        if (isOn) {
            ChangeStatsMode(ItemStatsMode.LAST_DAY);
        }
    }
}

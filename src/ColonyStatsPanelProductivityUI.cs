/*
 * Shows the colony's current global productivity as a percentage and a circular fill, and graphs
 * its history over the last week or month. The two toggles drive the mode: turning one on calls
 * ChangeGraphStatsMode, which sets the horizontal axis label and then refreshes both the figure
 * and the graph. On the first Open, while no mode is set yet, the week toggle is switched on so
 * that a mode is chosen before Refresh runs.
 */
using System.Collections.Generic;
using System.Linq;
using ChartAndGraph;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ColonyStatsPanelProductivityUI : CorePanelUI
{
    [Header("Toggles")]
    public Toggle lastWeekTgl;
    public Toggle lastMonthTgl;
    [Header("Graph")]
    public GraphChartBase graph;
    public TextMeshProUGUI vertAxisTopLbl;
    public TextMeshProUGUI vertAxisMiddleLbl;
    public TextMeshProUGUI vertAxisBottomLbl;
    public TextMeshProUGUI horAxisLeftLbl;

    [Header("Productivity")]
    public TextMeshProUGUI currentProductivityLbl;
    public Image productivityCircleFillImg1;
    public Image productivityCircleFillImg2;


    //----------------------------------------------------
    private ItemStatsMode graphStatsMode = ItemStatsMode._NONE;
    private List<float> dataQueue1 = new List<float>();
    private List<float> dataQueue2 = new List<float>();

    void Awake()
    {
        // Toggles report both on and off; the handlers act only on true, so a toggle turning off
        // does not change the mode.
        lastWeekTgl.onValueChanged.AddListener(ClickViewModeGraphLastWeek);
        lastMonthTgl.onValueChanged.AddListener(ClickViewModeGraphLastMonth);
    }

    //----------------------------------------------------
    public void Open()
    {
        if (graphStatsMode == ItemStatsMode._NONE)
        {
            // Setting isOn raises onValueChanged when the value changes, which runs the week
            // handler and ChangeGraphStatsMode before the Refresh below.
            lastWeekTgl.isOn = true;
        }

        Refresh();

        gameObject.SetActive(true);
    }

    //----------------------------------------------------
    void ChangeGraphStatsMode(ItemStatsMode newItemStatsMode)
    {
        graphStatsMode = newItemStatsMode;

        // Set up vars
        RefreshGraphStatsMode();

        Refresh();
    }

    //----------------------------------------------------
    void RefreshGraphStatsMode()
    {
        if (graphStatsMode == ItemStatsMode.LAST_WEEK)
        {
            horAxisLeftLbl.text = LocalizationManager.GetTranslation("GraphStartTime_Week");
        }
        else if (graphStatsMode == ItemStatsMode.LAST_MONTH)
        {
            horAxisLeftLbl.text = LocalizationManager.GetTranslation("GraphStartTime_Month");
        }
    }
    
    //---------------------------------------------
    public void Refresh()
    {
        // Productivity
        currentProductivityLbl.text = Mathf.RoundToInt(Player.me.globalProductivity * 100).ToString();
        // Productivity is a fraction: 0.834 shows as 83 and fills both circle images to 0.834.
        productivityCircleFillImg1.fillAmount = productivityCircleFillImg2.fillAmount = Player.me.globalProductivity;

        RefreshGraph();
    }

    //----------------------------------------------------
    void RefreshGraph()
    {
        graph.DataSource.StartBatch();
        graph.DataSource.AutomaticVerticallView = false;
        graph.DataSource.VerticalViewOrigin = 0.0;
        graph.DataSource.ClearCategory("Data1");
        graph.DataSource.ClearCategory("Data2");

        float maxProductivity = 0f;

        // The queues are emptied on each refresh so the bars reflect only the current history.
        dataQueue1.Clear();
        dataQueue2.Clear();
        if (graphStatsMode == ItemStatsMode.LAST_WEEK)
        {
            // Reads up to the last 7 entries newest first; the Reverse below puts them oldest
            // first, so time runs left to right.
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

        dataQueue1.Reverse();

        int j = 0;
        int missingBars = 0;
        if (graphStatsMode == ItemStatsMode.LAST_WEEK)
        {
            // Missing entries become zero bars on the left: with 10 history entries in month mode,
            // x 0 to 19 are zero and x 20 to 29 hold the entries, with the newest at 29.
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
            graph.DataSource.AddPointToCategory("Data1", j, f);
            j += 1;
        }
        // Productivity is plotted on a fixed 0 to 1 axis instead of being scaled to the data.
        maxProductivity = 1f;

        graph.DataSource.VerticalViewSize = maxProductivity;

        graph.DataSource.EndBatch();
    }

    //---------------------------------------------
    public void ClickViewModeGraphLastWeek(bool isOn)
    {
        // Only a toggle turning on changes the mode; the off event from the other toggle is
        // ignored.
        if (isOn)
        {
            ChangeGraphStatsMode(ItemStatsMode.LAST_WEEK);
        }
    }

    //---------------------------------------------
    public void ClickViewModeGraphLastMonth(bool isOn)
    {
        if (isOn)
        {
            ChangeGraphStatsMode(ItemStatsMode.LAST_MONTH);
        }
    }
}

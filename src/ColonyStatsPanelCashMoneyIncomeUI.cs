/*
 * Plots the local player's income-rate history as a line graph over the last month or the last
 * year, chosen by two toggles. Awake wires the toggles. Open selects month mode while no mode is
 * set, redraws, and shows the panel. A mode change updates the left axis label and redraws.
 * RefreshGraph copies the chosen history into dataQueue1 and left-pads it with zero points so the
 * newest value sits at the right edge. It then sets the vertical view and three axis labels from
 * the rounded minimum and maximum.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;

using ChartAndGraph;

public class ColonyStatsPanelCashMoneyIncomeUI : CorePanelUI
{
	[Header ("Toggles")]
	public Toggle lastMonthTgl;
	public Toggle lastYearTgl;

	[Header ("Graph")]
	public GraphChartBase graph;
	public TextMeshProUGUI vertAxisTopLbl;
	public TextMeshProUGUI vertAxisMiddleLbl;
	public TextMeshProUGUI vertAxisBottomLbl;
	public TextMeshProUGUI horAxisLeftLbl;

	/// <summary>
	/// _NONE until a toggle first turns on. In that state RefreshGraph adds no points.
	/// </summary>
	ItemStatsMode graphStatsMode = ItemStatsMode._NONE;

	List<float> dataQueue1 = new List<float> ();
	List<float> dataQueue2 = new List<float> ();

	void Awake ()
	{
		lastMonthTgl.onValueChanged.AddListener (ClickViewModeGraphLastMonth);
		lastYearTgl.onValueChanged.AddListener (ClickViewModeGraphLastYear);
	}

	public void Open ()
	{
		if (graphStatsMode == ItemStatsMode._NONE) {
			// Setting isOn fires onValueChanged if the toggle was off, which switches the mode to
			// LAST_MONTH through ClickViewModeGraphLastMonth.
			lastMonthTgl.isOn = true;
		}
		Refresh ();
		gameObject.SetActive (true);
	}

	void ChangeGraphStatsMode (ItemStatsMode newItemStatsMode)
	{
		graphStatsMode = newItemStatsMode;
		RefreshGraphStatsMode ();
		Refresh ();
	}

	void RefreshGraphStatsMode ()
	{
		if (graphStatsMode == ItemStatsMode.LAST_YEAR) {
			horAxisLeftLbl.text = LocalizationManager.GetTranslation ("GraphStartTime_Year");
		} else if (graphStatsMode == ItemStatsMode.LAST_MONTH) {
			horAxisLeftLbl.text = LocalizationManager.GetTranslation ("GraphStartTime_Month");
		}
	}

	public void Refresh ()
	{
		RefreshGraph ();
	}

	void RefreshGraph ()
	{
		// Point changes are made between StartBatch and EndBatch, so the chart applies them
		// together.
		graph.DataSource.StartBatch ();
		graph.DataSource.AutomaticVerticallView = false;
		graph.DataSource.ClearCategory ("Data1");
		graph.DataSource.ClearCategory ("Data2");

		// Both bounds start at 0, so the range always contains zero. All-positive data still has a
		// bottom of 0.
		float maxIncomeRate = 0f;
		float minIncomeRate = 0f;
		dataQueue1.Clear ();
		dataQueue2.Clear ();

		if (graphStatsMode == ItemStatsMode.LAST_MONTH) {
			foreach (var val in Player.me.cashMoneyData.incomeRateDayHistories) {
				if (val > maxIncomeRate) {
					maxIncomeRate = val;
				}
				if (val < minIncomeRate) {
					minIncomeRate = val;
				}
				dataQueue1.Add (val);
			}
		} else if (graphStatsMode == ItemStatsMode.LAST_YEAR) {
			foreach (var val in Player.me.cashMoneyData.incomeRateYearHistory) {
				if (val > maxIncomeRate) {
					maxIncomeRate = val;
				}
				if (val < minIncomeRate) {
					minIncomeRate = val;
				}
				dataQueue1.Add (val);
			}
		}

		int i = 0;
		int startIndex = 0;
		if (graphStatsMode == ItemStatsMode.LAST_YEAR) {
			// There are 48 slots in year mode and 28 in month mode. For example, 10 yearly values
			// give a startIndex of 38: points 0 to 37 are zero and the values fill 38 to 47. With
			// more values than slots, startIndex is negative and no padding is added.
			startIndex = 48 - dataQueue1.Count;
		} else if (graphStatsMode == ItemStatsMode.LAST_MONTH) {
			startIndex = 28 - dataQueue1.Count;
		}
		i = 0;
		for (; i < startIndex; i++) {
			graph.DataSource.AddPointToCategory ("Data1", i, 0);
		}

		i = startIndex;
		foreach (var val in dataQueue1) {
			graph.DataSource.AddPointToCategory ("Data1", i, val);
			i++;
		}

		// Bounds round outward to whole numbers, e.g. -2.3 to 7.1 becomes -3 to 8 with spread 11
		// and middle label 3. All-zero data gives 0 to 1, so the view never has zero height.
		maxIncomeRate = Mathf.CeilToInt (maxIncomeRate);
		minIncomeRate = Mathf.FloorToInt (minIncomeRate);
		maxIncomeRate = Mathf.Max (maxIncomeRate, minIncomeRate + 1);
		float spread = maxIncomeRate - minIncomeRate;
		graph.DataSource.VerticalViewSize = spread;
		graph.DataSource.VerticalViewOrigin = minIncomeRate;

		vertAxisTopLbl.text = maxIncomeRate.ToString ();
		// The middle label is the midpoint rounded to a whole number. A range of 0 to 5 gives 2.5,
		// which Mathf.Round turns into 2.
		vertAxisMiddleLbl.text = Mathf.Round (minIncomeRate + spread / 2).ToString ("0.#");
		vertAxisBottomLbl.text = minIncomeRate.ToString ();
		graph.DataSource.EndBatch ();
	}

	public void ClickViewModeGraphLastMonth (bool isOn)
	{
		if (isOn) {
			ChangeGraphStatsMode (ItemStatsMode.LAST_MONTH);
		}
	}

	public void ClickViewModeGraphLastYear (bool isOn)
	{
		if (isOn) {
			ChangeGraphStatsMode (ItemStatsMode.LAST_YEAR);
		}
	}
}

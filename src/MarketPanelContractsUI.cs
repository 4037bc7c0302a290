/*
 * Lists market contracts in two holders: every active contract, then at most the ten most recent
 * finished ones, newest first. Open subscribes to onContractsChanged so any change redraws the
 * whole list. Close unsubscribes and returns all rows to the pool, so the two calls must stay
 * paired. Refresh forwards to every row.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using TMPro;

public class MarketPanelContractsUI : MarketPanelSubSectionPanelUI
{
	[Header("Content")]
	public Transform activeRowHolder;
	public Transform finishedRowHolder;
	private List<MarketPanelContractsRowUI> rows = new List<MarketPanelContractsRowUI>();

	public override void Open()
	{
		Game.instance.marketData.onContractsChanged += MarketData_onContractsChanged;

		Draw();

		base.Open();
	}

	void MarketData_onContractsChanged()
	{
		Draw();
	}

	private void ClearRows()
	{
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MarketPanelContractsRowUI>();
		rows.Clear();
	}

	private void Draw()
	{
		ClearRows();

		foreach(MarketContract marketContract in Game.instance.marketData.activeContracts)
		{
			MarketPanelContractsRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<MarketPanelContractsRowUI>();
			row.Init(marketContract);
			row.Activate(activeRowHolder);
			rows.Add(row);
		}

		int index = Game.instance.marketData.finishedContracts.Count;
		// endPoint keeps only the last ten entries: with 14 finished contracts the loop visits
		// indices 13 down to 4, and with 3 it visits 2 down to 0.
		int endPoint = index - Mathf.Min(index, 10);
		while(index-- > endPoint)
		{
			MarketPanelContractsRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<MarketPanelContractsRowUI>();
			row.Init(Game.instance.marketData.finishedContracts[index]);
			row.Activate(finishedRowHolder);
			rows.Add(row);
		}
	}

	public override void Close()
	{
		ClearRows();

		Game.instance.marketData.onContractsChanged -= MarketData_onContractsChanged;

		base.Close();
	}

	public override void Refresh()
	{
		base.Refresh();

		int count = rows.Count;
		while(count-- > 0)
		{
			rows[count].Refresh();
		}
	}
}

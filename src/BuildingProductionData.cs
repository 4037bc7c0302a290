using System.Collections.Generic;

public class BuildingProductionData : EntityDataComponent
{
	public enum State
	{
	}

	/// <summary>
	/// What a miner digs; NaturalResourceID._NONE for a shaft miner, which needs no deposit.
	/// </summary>
	public NaturalResourceID targetNaturalResourceTypeId = NaturalResourceID._NONE;

	/// <summary>
	/// How well the building produces, from 0 to 1.
	/// </summary>
	public float productivity;

	/// <summary>
	/// Each output item's production rate as a share of its optimal rate, oldest first: the records
	/// of the last day (Codex.playerInfo.buildingProductionRecordsPerDay a day), and one a day for
	/// the last week and month.
	/// </summary>
	public Dictionary<ItemID, Queue<float>> optimalItemProductionRateDayHistories = new Dictionary<ItemID, Queue<float>>(ItemIDComparer.instance);
	public Dictionary<ItemID, Queue<float>> optimalItemProductionRateWeekHistories = new Dictionary<ItemID, Queue<float>>(ItemIDComparer.instance);
	public Dictionary<ItemID, Queue<float>> optimalItemProductionRateMonthHistories = new Dictionary<ItemID, Queue<float>>(ItemIDComparer.instance);

	/// <summary>
	/// The last production rate recorded that was above zero.
	/// </summary>
	public float lastPositiveProductivityRate;

	/// <summary>
	/// The average of the rates recorded over the period, for all output items; 0 with none.
	/// </summary>
	public float GetProductivityFactor(ItemStatsMode statsMode)
	{
		Dictionary<ItemID, Queue<float>> histories = statsMode == ItemStatsMode.LAST_DAY ? optimalItemProductionRateDayHistories
			: statsMode == ItemStatsMode.LAST_WEEK ? optimalItemProductionRateWeekHistories : optimalItemProductionRateMonthHistories;
		float total = 0f;
		int count = 0;
		foreach (Queue<float> history in histories.Values)
		{
			foreach (float rate in history)
			{
				total += rate;
				count++;
			}
		}
		return count > 0 ? total / count : 0f;
	}
}

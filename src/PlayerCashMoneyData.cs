using System.Collections.Generic;

/// <summary>
/// A player's cash, and its income: the first record of each game day adds the income since the
/// last day to the day history, and each week of days to the year history.
/// </summary>
public class PlayerCashMoneyData
{
	const int DAY_HISTORY_LENGTH = 28;
	const int YEAR_HISTORY_LENGTH = 48;
	const int DAYS_PER_WEEK = 7;

	public Player player;
	float amount;
	float incomeSinceLastRecord;
	float incomeThisWeek;
	int daysThisWeek;
	int lastRecordDay;
	/// <summary>
	/// The amount at each periodic record, oldest first.
	/// </summary>
	public List<float> amountRecords = new List<float>();
	public Queue<float> incomeRateDayHistories = new Queue<float>();
	public Queue<float> incomeRateYearHistory = new Queue<float>();

	public float GetAmount()
	{
		return amount;
	}

	public void AddAmount(float change)
	{
		amount += change;
		incomeSinceLastRecord += change;
		if (player != null && player.IsMe())
		{
			GameEventAggregator.Emit("meCashMoneyChanged");
		}
	}

	public void RecordAmount()
	{
		amountRecords.Add(amount);
		int day = (int)Game.instance.gameTick.ToGameDays();
		if (day == lastRecordDay)
		{
			return;
		}
		lastRecordDay = day;
		Record(incomeRateDayHistories, incomeSinceLastRecord, DAY_HISTORY_LENGTH);
		incomeThisWeek += incomeSinceLastRecord;
		incomeSinceLastRecord = 0f;
		if (++daysThisWeek == DAYS_PER_WEEK)
		{
			Record(incomeRateYearHistory, incomeThisWeek, YEAR_HISTORY_LENGTH);
			incomeThisWeek = 0f;
			daysThisWeek = 0;
		}
	}

	static void Record(Queue<float> history, float value, int length)
	{
		history.Enqueue(value);
		if (history.Count > length)
		{
			history.Dequeue();
		}
	}
}

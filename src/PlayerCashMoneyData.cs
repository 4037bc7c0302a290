using System.Collections.Generic;

public class PlayerCashMoneyData
{
	float amount;
	/// <summary>
	/// The amount at each periodic record, oldest first.
	/// </summary>
	public List<float> amountRecords = new List<float>();

	public float GetAmount()
	{
		return amount;
	}

	public void AddAmount(float change)
	{
		amount += change;
	}

	public void RecordAmount()
	{
		amountRecords.Add(amount);
	}
}

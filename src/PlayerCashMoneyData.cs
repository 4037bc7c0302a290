public class PlayerCashMoneyData
{
	float amount;

	public float GetAmount()
	{
		return amount;
	}
}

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
}

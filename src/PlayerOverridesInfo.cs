public class PlayerOverridesInfo
{
	/// <summary>
	/// The cash each player starts with; 0 leaves the scenario's.
	/// </summary>
	public float startingMoney;
}

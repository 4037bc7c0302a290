/// <summary>
/// Three medal grades, declared in the order gold, silver, bronze.
/// </summary>
public enum VictoryMedalType
{
	GOLD,
	SILVER,
	BRONZE,
}

/// <summary>
/// SerialiseFactory reads these from a byte, so order fixes the values: Construct_Building is 0 and
/// Victory_Points is 13.
/// </summary>
public enum ScenarioVictoryID
{
	Construct_Building,
	Cash_Money_Balance,
	Annihilation,
	Most_Cash_Money,
	Most_Victory_Points,
	Domination,
	Recover_Crashed_Colony_Ship,
	Fulfil_Supply_Task,
	Resource_Storage,
	Construct_Boat,
	Researched_Tech,
	Trader_Reputation,
	Hold_Entity_In_Territory,
	Victory_Points,
}

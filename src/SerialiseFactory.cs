using System;

/// <summary>
/// Creates the class that a type byte names, for the families read back through IExtSerialisable:
/// victory conditions and measurements by their ids, user commands by their wire ids. The new
/// object is given the byte as its byteTypeId.
/// </summary>
public static class SerialiseFactory
{
	public static T Create<T>(byte typeId) where T : IExtSerialisable
	{
		if (typeof(T).IsAssignableFrom(typeof(ScenarioVictoryConditionInfo)))
		{
			ScenarioVictoryConditionInfo info = CreateVictoryCondition((ScenarioVictoryID)typeId);
			info.byteTypeId = typeId;
			return (T)(IExtSerialisable)info;
		}
		if (typeof(T).IsAssignableFrom(typeof(ScenarioVictoryMeasurementInfo)))
		{
			ScenarioVictoryMeasurementInfo info = CreateVictoryMeasurement((ScenarioVictoryMeasurementId)typeId);
			info.byteTypeId = typeId;
			return (T)(IExtSerialisable)info;
		}
		if (typeof(T).IsAssignableFrom(typeof(UserCommand)))
		{
			UserCommand command = CreateUserCommand(typeId);
			command.byteTypeId = typeId;
			return (T)(IExtSerialisable)command;
		}
		throw new Exception("No " + typeof(T).Name + " for type id " + typeId);
	}

	static ScenarioVictoryConditionInfo CreateVictoryCondition(ScenarioVictoryID typeId)
	{
		switch (typeId)
		{
			case ScenarioVictoryID.Construct_Building: return new ScenarioVictoryConstructBuildingsInfo();
			case ScenarioVictoryID.Cash_Money_Balance: return new ScenarioVictoryCashMoneyBalanceInfo();
			case ScenarioVictoryID.Annihilation: return new ScenarioVictoryDominationInfo();
			case ScenarioVictoryID.Most_Cash_Money: return new ScenarioVictoryMostCashMoneyInfo();
			case ScenarioVictoryID.Most_Victory_Points: return new ScenarioVictoryMostVictoryPointsInfo();
			case ScenarioVictoryID.Domination: return new ScenarioVictoryDominationInfo();
			case ScenarioVictoryID.Recover_Crashed_Colony_Ship: return new ScenarioVictoryRecoverCrashedColonyShipInfo();
			case ScenarioVictoryID.Fulfil_Supply_Task: return new ScenarioVictoryFulfilMarketContractsInfo();
			case ScenarioVictoryID.Resource_Storage: return new ScenarioVictoryResourceStorageInfo();
			case ScenarioVictoryID.Construct_Boat: return new ScenarioVictoryConstructBoatsInfo();
			case ScenarioVictoryID.Researched_Tech: return new ScenarioVictoryResearchedTechInfo();
			case ScenarioVictoryID.Trader_Reputation: return new ScenarioVictoryTraderReputationInfo();
			case ScenarioVictoryID.Hold_Entity_In_Territory: return new ScenarioVictoryHoldEntityInTerritoryInfo();
			case ScenarioVictoryID.Victory_Points: return new ScenarioVictoryVictoryPointsInfo();
		}
		throw new Exception("No victory condition for type id " + typeId);
	}

	static ScenarioVictoryMeasurementInfo CreateVictoryMeasurement(ScenarioVictoryMeasurementId typeId)
	{
		switch (typeId)
		{
			case ScenarioVictoryMeasurementId.Cash_Money_Balance: return new ScenarioVictoryMeasurementCashMoneyInfo();
		}
		throw new Exception("No victory measurement for type id " + typeId);
	}

	static UserCommand CreateUserCommand(byte typeId)
	{
		switch (typeId)
		{
			case 1: return new LoadGameUserCommand();
			case 10: return new ChangeColonyNameUserCommand();
			case 11: return new IncreaseMilitarySizeUserCommand();
			case 12: return new RemoveFinishedMarketContractUserCommand();
			case 13: return new AddPlayerUserCommand();
			case 14: return new DoSculptUserCommand();
			case 15: return new DoSculptResetUserCommand();
			case 16: return new DoSculptSideResetUserCommand();
			case 17: return new ScoutUserCommand();
			case 108: return new AddBoatTransportRuleUserCommand();
			case 137: return new AddAlliedTradeTerminalContributionRuleUserCommand();
			case 139: return new AddAlliedTradeTerminalWithdrawalOrderUserCommand();
		}
		throw new Exception("No user command for type id " + typeId);
	}
}

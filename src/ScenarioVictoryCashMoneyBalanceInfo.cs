/// <summary>
/// Met once the player's cash, or the team's cash summed, reaches the target.
/// </summary>
public class ScenarioVictoryCashMoneyBalanceInfo : ScenarioVictoryVictoryPointsInfo
{
    public ScenarioVictoryCashMoneyBalanceInfo()
    {
        this.typeId = ScenarioVictoryID.Cash_Money_Balance;
    }

    public override ScenarioVictoryConditionInfo  Clone()
    {
        ScenarioVictoryCashMoneyBalanceInfo newObj = new ScenarioVictoryCashMoneyBalanceInfo();
        newObj.targetAmount   = this.targetAmount;
        newObj.timeLimitTicks = this.timeLimitTicks;
        return newObj;
    }
}

/// <summary>
/// The mission goal panel for a cash balance; the info panel hides it and lists cash goals as rows.
/// </summary>
public class GameScenarioPanelCashMoneyBalanceUI : CorePanelUI
{
}

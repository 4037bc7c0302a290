public class BuildingTradeTerminalData
{
	public enum ShipState
	{
	}
}

public class MarketData
{
}

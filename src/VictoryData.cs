public class VictoryData
{
}

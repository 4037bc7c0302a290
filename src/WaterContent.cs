public class WaterContent
{
}

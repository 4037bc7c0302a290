public class WaterContentGroup
{
}

public class FloorData
{
}

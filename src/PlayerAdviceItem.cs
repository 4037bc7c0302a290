public class PlayerAdviceItem
{
}

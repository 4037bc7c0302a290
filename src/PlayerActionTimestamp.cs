public class PlayerActionTimestamp
{
}

/// <summary>
/// A tooltip trigger that shows a time: the number of game ticks it was given.
/// </summary>
public class UITooltip2UITriggerShowTicks : BaseMonoBehaviour
{
	public int ticks;
}

public class PlayerGameCompleteData
{
	public int gameCompleteTick;
}

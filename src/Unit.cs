/// <summary>
/// An Entity reporting UNIT whose localized status reads Status_Idle while sleeping and
/// Status_Working otherwise.
/// </summary>
public class Unit : Entity
{
	public enum State
	{
		BUILDING,
	}

	public State state;
	public bool isSleeping;

	public override string GetStatus()
	{
		return Lexicon.GetLocalizedText(isSleeping ? "Status_Idle" : "Status_Working");
	}

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.UNIT; }
	}
}

public class Unit : Entity
{
	public enum State
	{
		BUILDING,
	}

	public State state;
	public bool isSleeping;

	public override EntityInfo.Type type
	{
		get { return EntityInfo.Type.UNIT; }
	}
}
